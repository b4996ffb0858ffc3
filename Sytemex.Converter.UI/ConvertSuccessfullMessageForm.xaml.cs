/*
 * Success overlay whose open-folder and back-to-list buttons forward to the ConvertFormVM passed
 * in. The handlers call it without a null check, so they need the constructor that takes a view
 * model.
 */
using System.Windows;
using System.Windows.Controls;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI
{
    public partial class ConvertSuccessfullMessageForm : UserControl
    {
        private ConvertFormVM _convertFormVM;
        public ConvertSuccessfullMessageForm()
        {
            InitializeComponent();
        }
        public ConvertSuccessfullMessageForm(ConvertFormVM convertFormVM)
        {
            InitializeComponent();
            _convertFormVM = convertFormVM;
        }

        private void BtnOpenFolder_Click(object sender, RoutedEventArgs e)
        {
            _convertFormVM.SuccessfullClick();
        }

        private void btnBackToList_Click(object sender, RoutedEventArgs e)
        {
            _convertFormVM.BackToListClick();
        }

    }
}
