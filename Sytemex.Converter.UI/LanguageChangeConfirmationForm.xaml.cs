/*
 * Confirmation panel whose button asks the owning MainWindow to close it. The null check makes the
 * click do nothing when no window was given.
 */
using System.Windows;
using System.Windows.Controls;

namespace Sytemex.Converter.UI
{
    public partial class LanguageChangeConfirmationForm : UserControl
    {
        private MainWindow _mainWindow;
        public LanguageChangeConfirmationForm(MainWindow mainWindow)
        {
            InitializeComponent();
            _mainWindow = mainWindow;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (_mainWindow != null)
                _mainWindow.CloseLanguageChangeConfirmationForm();
        }
    }
}
