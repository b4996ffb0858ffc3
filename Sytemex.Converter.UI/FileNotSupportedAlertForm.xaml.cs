/*
 * Alert control that creates and binds its own VMFileNotSupportedAlert. Callers pass the file
 * names through SetFiles and report that the alert is displayed by calling Shown.
 */
using System.Windows.Controls;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI
{
    public partial class FileNotSupportedAlertForm : UserControl
    {
        private VMFileNotSupportedAlert _viewModel;
        public FileNotSupportedAlertForm()
        {
            InitializeComponent();
            _viewModel = new VMFileNotSupportedAlert();
            DataContext = _viewModel;
        }

        internal void SetFiles(string[] files)
        {
            _viewModel.SetFiles(files);
        }

        internal void Shown()
        {
            _viewModel.Shown();
        }
    }
}
