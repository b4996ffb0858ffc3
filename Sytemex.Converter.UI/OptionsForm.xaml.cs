/*
 * Options panel bound to an OptionsFormVM created together with the control. Saving writes through
 * the view model first, then asks the owning MainWindow, if one was passed, to close the form.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI
{
    public partial class OptionsForm : UserControl
    {
        private MainWindow _mainWindow;
        private OptionsFormVM _viewModel = new OptionsFormVM();
        public OptionsForm()
        {
            InitializeComponent();
            DataContext = _viewModel;
        }

        public OptionsForm(MainWindow mainWindow)
            : this()
        {
            _mainWindow = mainWindow;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.Save();
            if (_mainWindow != null)
                _mainWindow.CloseOptionForm();
        }

        private void LinkToSite_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is cast with as, so a non-string becomes null and the Uri constructor
            // throws; a relative or malformed string also throws. Setting Handled stops the
            // command from routing any further.
            _viewModel.LinkToSiteExecuted(new Uri(e.Parameter as string));
            e.Handled = true;
        }

    }
}
