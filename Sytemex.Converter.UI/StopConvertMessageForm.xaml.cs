/*
 * Overlay with two choices, continue or exit the conversion, each forwarded to the ConvertFormVM
 * given at construction. When built with the parameterless constructor, the null checks make both
 * buttons do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI
{
    public partial class StopConvertMessageForm : UserControl
    {
        private ConvertFormVM _convertFormVM;
        public StopConvertMessageForm()
        {
            InitializeComponent();
        }
        public StopConvertMessageForm(ConvertFormVM convertForm)
            : this()
        {
            _convertFormVM = convertForm;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (_convertFormVM != null)
                _convertFormVM.ContinueConvert();
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            if (_convertFormVM != null)
                _convertFormVM.ExitFromConvert();
        }
    }
}
