/*
 * Hosts the application's main window. It switches full-size forms (start, work, convert) inside
 * WorkPanel and layers overlay forms (options, wait, language-change confirmation,
 * unsupported-file alert) over them. It also handles window dragging, manual height resizing and
 * update checks. Presentation state is kept in MainWindowVM, and the set of children in WorkPanel
 * decides what is shown, with the last child treated as the topmost. Main forms are switched only
 * through SetForm, and update checks run on a thread-pool thread that hands any download prompt
 * back to the UI dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.ViewModel;
using Sytemex.Converter.UI.Utils;
using System.Threading;

namespace Sytemex.Converter.UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        MainWindowVM _mainWindowVM;
        StartForm _startForm;
        WorkForm _workForm;
        ConvertForm _convertForm;
        WaitItemsAddingForm _waitForm;
        LanguageChangeConfirmationForm _languageChangedForm;
        FileNotSupportedAlertForm _notSupportedAlertForm;
        UserControl _previousForm;
        OptionsForm _optionsForm;
        internal readonly int DeltaShadow = 15;
        /// <summary>
        /// True between a left-button press and its release on SizeRectangle; mouse movement
        /// changes the window height only while it is set.
        /// </summary>
        private bool _isWiden = false;
        /// <summary>
        /// Distance from the pointer to the window's bottom edge at press time, so the edge keeps
        /// that offset while following the pointer instead of jumping to it.
        /// </summary>
        private double _deltaY = 0;

        public MainWindow()
        {
            InitializeComponent();
            // The view model must exist before SetStartForm at the end of the constructor calls
            // into it. The wait and language-change forms are built eagerly here, while the other
            // forms are created on first use.
            _mainWindowVM = new MainWindowVM(this);
            DataContext = _mainWindowVM;
            AppVM.Instance.SetMainWindow(this);
            _waitForm = new WaitItemsAddingForm();
            _languageChangedForm = new LanguageChangeConfirmationForm(this);
            btnReverseSizeWindow.MouseEnter += new MouseEventHandler(SizeWindowButton_MouseEnter);
            btnReverseSizeWindow.MouseLeave += new MouseEventHandler(SizeWindowButton_MouseLeave);
            Activated += new EventHandler(MainWindow_Activated);
            SizeRectangle.MouseLeftButtonDown += new MouseButtonEventHandler(SizeRectangle_MouseLeftButtonDown);
            SizeRectangle.MouseLeftButtonUp += new MouseButtonEventHandler(SizeRectangle_MouseLeftButtonUp);
            SizeRectangle.MouseMove += new MouseEventHandler(SizeRectangle_MouseMove);
            SizeRectangle.MouseEnter += new MouseEventHandler(SizeRectangle_MouseEnter);
            SizeRectangle.MouseLeave += new MouseEventHandler(SizeRectangle_MouseLeave);
            SetStartForm();                            
            Logger.WriteInfo("MainWindow.ctor()", "Инициализация главного окна завершена");
        }

        /// <summary>
        /// Runs on the UI thread, called from CheckUpdates. It acts only if the user accepts the
        /// update dialog. A failed download is only logged; after a successful one, application
        /// exit is requested first and the downloaded file is started afterwards.
        /// </summary>
        private void DownloadNewVersion()
        {
            WebManager web = AppVM.Instance.Web;
            if (ShowUpdateDialog(web.NewExeVersion.ToString(), this))
            {
                if (!web.DownloadNewVersion())
                    Logger.WriteError("Update", "Не вдалося завантажити нову версію програми. Exception: " + web.LastException.Message);
                else
                {
                    Close_Executed(null, null);
                    System.Diagnostics.Process.Start(web.DownloadLocation);
                }
            }
        }

        void MainWindow_Activated(object sender, EventArgs e)
        {
            RefreshFocus();
        }

        /// <summary>
        /// Height follows the pointer while a resize drag is active. Example: Height 600 and a
        /// press at Y 590 give _deltaY 10, so moving to Y 700 sets the height to 710. Any candidate
        /// below MinHeight is clamped to MinHeight.
        /// </summary>
        private void SizeRectangle_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isWiden)
            {
                SizeRectangle.CaptureMouse();
                double nowY = e.GetPosition(this).Y;
                double heightCandidate = nowY + _deltaY;
                if (heightCandidate >= _mainWindowVM.MinHeight)
                    _mainWindowVM.WindowHeight = heightCandidate;
                else
                    _mainWindowVM.WindowHeight = _mainWindowVM.MinHeight;
            }
        }

        /// <summary>
        /// Ends the resize drag and releases the mouse capture taken during movement.
        /// </summary>
        private void SizeRectangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isWiden = false;
            SizeRectangle.ReleaseMouseCapture();
            _deltaY = 0;
        }

        private void SizeRectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isWiden = true;
            double mouseY = e.GetPosition(this).Y;
            _deltaY = this.Height - mouseY;
        }

        /// <summary>
        /// Leaving the resize strip clears the highlight it shares with the size button and
        /// unchecks that button; entering the strip does the reverse.
        /// </summary>
        private void SizeRectangle_MouseLeave(object sender, MouseEventArgs e)
        {
            _mainWindowVM.SizeWindowButtonMouseLeave();
            btnReverseSizeWindow.IsChecked = false;
        }

        private void SizeRectangle_MouseEnter(object sender, MouseEventArgs e)
        {
            _mainWindowVM.SizeWindowButtonMouseEnter();
            btnReverseSizeWindow.IsChecked = true;
        }
                
        /// <summary>
        /// A click on the image named ImgLikeFacebook is marked handled and never starts a drag.
        /// Otherwise the window is dragged unless the size-button shadow is visible. DragMove
        /// throws InvalidOperationException when the left button is no longer pressed, so a failure
        /// is logged rather than propagated.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {           
            base.OnMouseLeftButtonDown(e);   
            if (e.OriginalSource is Image && ((Image)e.OriginalSource).Name == "ImgLikeFacebook")
            {              
                e.Handled = true;
                return;
            }
            if (_mainWindowVM.SizeWindowButtonShadowVisibility != Visibility.Visible)
            {
                try
                {
                    DragMove();
                }
                catch (Exception ex)
                {
                    Logger.WriteError("MainWindow::OnMouseLeftButtonDown", "Drag move exception", ex);
                }
            }
            else
                e.Handled = false;                        
        }

        /// <summary>
        /// Creates the start form on first use and reuses it afterwards. Errors are logged, not
        /// rethrown.
        /// </summary>
        internal void SetStartForm()
        {
            try
            {
                if (_startForm == null)
                {
                    _startForm = new StartForm(this);
                    _startForm.Margin = new Thickness(0);                    
                }
                SetForm(_startForm);
                _mainWindowVM.SetStartForm();
            }
            catch(Exception ex)
            {
                Logger.WriteError("MainWindow.SetStartForm()", "Ошибка при установке стартовой формы", ex);
            }
            
        }

        void SizeWindowButton_MouseLeave(object sender, MouseEventArgs e)
        {
            _mainWindowVM.SizeWindowButtonMouseLeave();
        }

        void SizeWindowButton_MouseEnter(object sender, MouseEventArgs e)
        {
            _mainWindowVM.SizeWindowButtonMouseEnter();
        }
        
        private void LinkToSite_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _mainWindowVM.LinkToSiteExecuted(e.Parameter as Uri);
            e.Handled = true;
        }

        /// <summary>
        /// Reset is called on every switch, not only on creation, because the work form instance is
        /// cached and reused.
        /// </summary>
        internal void SetWorkForm()
        {
            try
            {
                if (_workForm == null)
                {
                    _workForm = new WorkForm(this);
                    _workForm.Margin = new Thickness(0);
                }
                SetForm(_workForm);
                _workForm.Reset();
                _mainWindowVM.SetWorkOrConvertForm();
            }
            catch(Exception ex)
            {
                Logger.WriteError("MainWindow.SetWorkForm()", "Ошибка при установке рабочей формы", ex);
            }
        }

        private void Minimize_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;                    
        }

        private void Maximize_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _mainWindowVM.BtnMaximizeExecute();          
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            AppVM.Instance.Exit();
        }

        /// <summary>
        /// The settings button toggles the options overlay: a second click closes it through
        /// CloseOptionForm.
        /// </summary>
        private void btnSetting_Click(object sender, RoutedEventArgs e)
        {
            if (_optionsForm == null)
                _optionsForm = new OptionsForm(this);          
            if (WorkPanel.Children.Contains(_optionsForm))
                CloseOptionForm();
            else
                WorkPanel.Children.Add(_optionsForm);
        }     

        /// <summary>
        /// If settings changed while the overlay was open, the language-change confirmation is
        /// shown after it. The change flag is then cleared, so the confirmation appears once per
        /// change.
        /// </summary>
        internal void CloseOptionForm()
        {
            if (WorkPanel.Children.Contains(_optionsForm))
            {
                WorkPanel.Children.Remove(_optionsForm);
                btnSetting.IsChecked = false;
                if (Config.Instance.HasChanged)
                {
                    WorkPanel.Children.Add(_languageChangedForm);
                    Config.Instance.HasChanged = false;
                }
            }
        }

        internal void CloseLanguageChangeConfirmationForm()
        {
            if (WorkPanel.Children.Contains(_languageChangedForm))
            {
                WorkPanel.Children.Remove(_languageChangedForm);
                btnSetting.IsChecked = false;
            }
        }

        /// <summary>
        /// The wait overlay is added at most once, and RemoveWaitForm does nothing when it is
        /// absent.
        /// </summary>
        internal void SetWaitForm()
        {
            if (!WorkPanel.Children.Contains(_waitForm))
                WorkPanel.Children.Add(_waitForm);
        }

        internal void RemoveWaitForm()
        {
            if (WorkPanel.Children.Contains(_waitForm))
                WorkPanel.Children.Remove(_waitForm);
        }

        /// <summary>
        /// StartConvert runs only after the form is in the panel and the view model has switched
        /// state.
        /// </summary>
        internal void SetConvertForm()
        {
            try
            {
                if (_convertForm == null)
                {
                    _convertForm = new ConvertForm();
                    _convertForm.Margin = new Thickness(0);
                }
                SetForm(_convertForm);
                _mainWindowVM.SetWorkOrConvertForm();
                _convertForm.StartConvert(); 
            }
            catch(Exception ex)
            {
                Logger.WriteError("MainWindow.SetConvertForm()", "Ошибка при установке формы конвертации", ex);
            }
        }

        /// <summary>
        /// Before anything is removed, the first child is remembered so RestorePreviousForm can
        /// return to it. Every main form other than the target, and the wait form, is removed, and
        /// then the target is appended. Overlays such as options or alerts are left in place.
        /// </summary>
        void SetForm(UserControl form)
        {
            if(WorkPanel.Children.Count > 0)
                _previousForm = WorkPanel.Children[0] as UserControl;
            if (!(form is WorkForm) && WorkPanel.Children.Contains(_workForm))
                WorkPanel.Children.Remove(_workForm);
            if (!(form is StartForm) && WorkPanel.Children.Contains(_startForm))
                WorkPanel.Children.Remove(_startForm);
            if (!(form is ConvertForm) && WorkPanel.Children.Contains(_convertForm))
                WorkPanel.Children.Remove(_convertForm);
            if (!(form is WaitItemsAddingForm) && WorkPanel.Children.Contains(_waitForm))
                WorkPanel.Children.Remove(_waitForm);            
            WorkPanel.Children.Add(form);
        }
      
        /// <summary>
        /// Uses the form recorded by the most recent SetForm call.
        /// </summary>
        internal void RestorePreviousForm()
        {
            SetForm(_previousForm);
        }

        /// <summary>
        /// Runs on a thread-pool thread. Only an "old version" status leads to DownloadNewVersion,
        /// which is invoked synchronously on the UI dispatcher because it shows a dialog.
        /// </summary>
        private void CheckUpdates(bool force)
        {
            WebManager web = AppVM.Instance.Web;            
            UpdateCheckStatus status = web.CheckUpdates(force);
            Logger.WriteInfo("MainWindow.CheckUpdates() update status = " + status.ToString());
            if (status == UpdateCheckStatus.YourVersionIsOld)
                Application.Current.Dispatcher.Invoke(new Action(() => DownloadNewVersion()));
        }

        /// <summary>
        /// Returns true only when the dialog result is true; a dialog closed without a result
        /// counts as false. The owner's title is restored once the modal dialog returns.
        /// </summary>
        public static bool ShowUpdateDialog(string version, Window owner)
        {
            UpdateWindow dlg = new UpdateWindow();
            dlg.Version = version;
            dlg.Owner = owner;

            // prevent showing of two windows (owner and dlg) in taskbar
            string ownerTitle = owner.Title;
            owner.Title = dlg.Title;

            var result = dlg.ShowDialog();

            owner.Title = ownerTitle;

            return result.GetValueOrDefault();
        }

        /// <summary>
        /// The update check is queued without blocking loading and uses force false. Any error
        /// while showing the window is logged and the window is closed.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Show();
                if (Config.Instance.CheckUpdates)
                    ThreadPool.QueueUserWorkItem((state) => CheckUpdates(false));
            }
            catch (Exception ex)
            {
                Logger.WriteError("Window_Loaded", "Error while showing main window: ", ex);
                Close();
            }
        }

        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            _mainWindowVM.ButtonLikeMouseEnter();
        }

        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            _mainWindowVM.ButtonLikeMouseLeave();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _mainWindowVM.ButtonLikeMouseLeftButtonDown();
        }

        /// <summary>
        /// Only the last child of WorkPanel is examined. Focus is refreshed only when that topmost
        /// child is the work form, so an overlay on top skips the refresh.
        /// </summary>
        internal void RefreshFocus()
        {
            if (WorkPanel.Children.Count == 0)
                return;
            int count = WorkPanel.Children.Count;
            WorkForm workForm = WorkPanel.Children[count - 1] as WorkForm;
            if (workForm != null)
                workForm.RefreshFocus();
        }

        internal void CloseFileAlertForm()
        {               
            if (WorkPanel.Children.Contains(_notSupportedAlertForm))
                WorkPanel.Children.Remove(_notSupportedAlertForm);          
        }

        /// <summary>
        /// The alert form is created once and its file list is replaced on every call. Shown runs
        /// only when the form is newly added, not when it is already displayed.
        /// </summary>
        internal void ShowFileAlertForm(string[] files )
        {
            if (_notSupportedAlertForm == null)
                _notSupportedAlertForm = new FileNotSupportedAlertForm();

            _notSupportedAlertForm.SetFiles(files);
            if (!WorkPanel.Children.Contains(_notSupportedAlertForm))
            {
                WorkPanel.Children.Add(_notSupportedAlertForm);
                _notSupportedAlertForm.Shown();
            }
        }
    }    
}
