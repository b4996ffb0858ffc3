/*
 * Hosts the progress view shown while items are being added, bound to a new view model created in
 * its constructor.
 */
using System.Windows.Controls;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI
{
    public partial class WaitItemsAddingForm : UserControl
    {
        VMWaitItemsAddingForm _viewModel;

        public WaitItemsAddingForm()
        {
            InitializeComponent();
            _viewModel = new VMWaitItemsAddingForm();
            DataContext = _viewModel;
        }
    }
}
