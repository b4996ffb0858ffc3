/*
 * Holds the main window's view state: its height, the maximize button's visibility, hover shadow
 * and style, and the like button image. Maximizing is done by hand. The window's top and height
 * are saved, then set from the working area of the screen holding the window, converted from
 * pixels to device-independent units and widened by a shadow margin, and restoring puts the saved
 * values back. The start form resets to normal size and hides the maximize button, while the work
 * or convert form shows it. Context menu commands clear the file list or open the add-files
 * dialog.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.Properties;
using Screen = System.Windows.Forms.Screen;
using ContextMenu = System.Windows.Controls.ContextMenu;

namespace Sytemex.Converter.UI.ViewModel
{
    internal class MainWindowVM : ViewModelBase
    {
        #region FIELDS
        /// <summary>
        /// These styles are static, so every instance shares them, and each constructor call
        /// fetches them again from its window's resources.
        /// </summary>
        private static Style _maximizeButtonStyleDefault;

        private static Style _maximizeButtonStyleMaxed;

        private static BitmapImage _likeFacebookImageNormal;
        private static BitmapImage _likeFacebookImageOver;

        private MainWindow _mainWindow;

        private double _windowHeight;

        /// <summary>
        /// Shadow margin added on each side; WinMinHeightConstant adds it twice, so the minimum
        /// height is 650 + 2 × 15 = 680.
        /// </summary>
        private readonly int _deltaShadow = 15;

        private int WinMinHeightConstant => _winMinHeight + _deltaShadow * 2;
        private readonly int _winMinHeight = 650;

        #endregion //FIELDS


        #region PROPERTIES
        
        internal int MinHeight => WinMinHeightConstant;

        public double WindowHeight
        {
            get => _windowHeight;
            internal set
            {
                if (_windowHeight == value) return;

                _windowHeight = value;
                OnPropertyChanged();
            }
        }


        public Visibility SizeWindowButtonVisibility
        {
            // While maximized this reads Hidden whatever is stored, which is why
            // BtnMaximizeExecute raises its change by name.
            get => _isMaximize ? Visibility.Hidden : _sizeWindowButtonVisibility;
            private set
            {
                if (_sizeWindowButtonVisibility == value) return;

                _sizeWindowButtonVisibility = value;
                OnPropertyChanged();
                // IsEnableMaximizeButton reads the stored field, so it changes with this setter
                // and must be raised here.
                OnPropertyChanged("IsEnableMaximizeButton");
                
                // Hiding the button also drops its hover shadow.
                if (value != Visibility.Visible)
                {
                    SizeWindowButtonShadowVisibility = Visibility.Collapsed;
                }
            }
        }

        public bool IsEnableMaximizeButton => _sizeWindowButtonVisibility == Visibility.Visible;
        
        public System.Windows.Visibility SizeWindowButtonShadowVisibility
        {
            get => _sizeWindowButtonShadowVisibility;
            private set
            {
                if (_sizeWindowButtonShadowVisibility == value) return;
                // The shadow only appears while the button itself reads Visible, so hovering while
                // maximized or on the start form shows nothing.
                if(value == Visibility.Visible && SizeWindowButtonVisibility != Visibility.Visible) return;

                _sizeWindowButtonShadowVisibility = value;
                OnPropertyChanged();
            }
        }

        public FlowDirection FlowDirection => AppVM.Instance.FlowDirection;

        #endregion //PROPERTYES

        #region CLASS LIFECYCLE

        private bool _isMaximize = false;
        
        private double _topNormal = 0;
        private double _heightNormal = 0;
        
        private Visibility _sizeWindowButtonVisibility = Visibility.Visible;
        private Visibility _sizeWindowButtonShadowVisibility = Visibility.Hidden;

        public MainWindowVM(MainWindow mainWindow)
        {
            _mainWindow = mainWindow;
            _windowHeight = WinMinHeightConstant;

            // FindResource throws if a key is missing, and the as cast yields null for a resource
            // that is not a Style.
            _maximizeButtonStyleDefault = _mainWindow.FindResource("MaximizeButton") as Style;
            _maximizeButtonStyleMaxed = _mainWindow.FindResource("MaximizeMaxedButton") as Style;

            MaximizeButtonStyle = _maximizeButtonStyleDefault;
        }

        #endregion //CLASS LIFECYCLE

        /// <summary>
        /// SetNormalSizeWindow restores the saved height first, then the height is forced to the
        /// 680 minimum. If the like images are not loaded yet, the image assignment is a null no-op
        /// and the getter loads them on its next read.
        /// </summary>
        internal void ResetState()
        {
            SetNormalSizeWindow();
            WindowHeight = WinMinHeightConstant;

            LikeFacebookImage = _likeFacebookImageNormal;
        }

        internal void SizeWindowButtonMouseEnter()
        {
            SizeWindowButtonShadowVisibility = Visibility.Visible;
        }

        internal void SizeWindowButtonMouseLeave()
        {
            SizeWindowButtonShadowVisibility = Visibility.Hidden;
        }


        /// <summary>
        /// ResetState runs first, so a maximized window is restored before the button that toggles
        /// it is hidden.
        /// </summary>
        internal void SetStartForm()
        {
            ResetState();
            SizeWindowButtonVisibility = System.Windows.Visibility.Collapsed;
        }

        internal void SetWorkOrConvertForm()
        {
            SizeWindowButtonVisibility = System.Windows.Visibility.Visible;
        }

        private System.Drawing.Rectangle GetCurrentScreenWorkingArea()
        {
            // Screen.FromHandle picks the display holding the largest part of the window, and
            // WorkingArea gives that display's area minus taskbars, in pixels.
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(_mainWindow).Handle);
            return screen.WorkingArea;
        }


        internal void LinkToSiteExecuted(Uri uri)
        {
            if(uri == null) return;

            Process.Start(new ProcessStartInfo(uri.AbsoluteUri));
        }

        #region COMMANDS

        #region Context menu
        
        /// <summary>
        /// Both context menu handlers close the command parameter when it is a ContextMenu before
        /// acting; any other parameter, null included, is ignored.
        /// </summary>
        public ICommand ClearListCommand => Commands.GetOrCreateCommand(() => ClearListCommand, ClearList);

        public ICommand AddFileCommand => Commands.GetOrCreateCommand(() => AddFileCommand, AddFile);

        private void AddFile(object contextMenu)
        {
            CloseContextMenu(contextMenu);
            FilesController.AddFilesByDialog(false);
        }

        private static void CloseContextMenu(object contextMenu)
        {
            var menu = contextMenu as ContextMenu;
            if(menu != null)
                menu.IsOpen = false;
        }

        private void ClearList(object contextMenu)
        {
            CloseContextMenu(contextMenu);
            FilesController.Instance.ClearCollection();
            // Clearing the list also returns the window to the start form.
            AppVM.Instance.ShowStartForm();
        }

        #endregion

        #region btnMaximize

        internal void BtnMaximizeExecute()
        {
            if (_isMaximize)
                SetNormalSizeWindow();
            else
                SetMaxSizeWindow();
            
            OnPropertyChanged("SizeWindowButtonVisibility");
        }


        public Style MaximizeButtonStyle
        {
            get { return _maximizeButtonStyle; }
            set
            {
                _maximizeButtonStyle = value;
                OnPropertyChanged();
            }
        }
        
        private void SetNormalSizeWindow()
        {
            // Each guard makes a repeated call a no-op. Without this guard, restoring a window
            // that was never maximized would set the top and height to their defaults of 0.
            if(!_isMaximize) return;
            
            _isMaximize = false;

            _mainWindow.Top = _topNormal;
            WindowHeight = _heightNormal;

            MaximizeButtonStyle = _maximizeButtonStyleDefault;
        }

        private void SetMaxSizeWindow()
        {
            if(_isMaximize) return;
            
            _isMaximize = true;

            // These values are saved before anything changes, so restoring returns to the exact
            // top and height the window had before maximizing.
            _topNormal = _mainWindow.Top;
            _heightNormal = WindowHeight;
        
            System.Drawing.Rectangle workArea = GetCurrentScreenWorkingArea();
            // The working area is in pixels; Top and the height are device-independent units.
            double unitsPerPixel = PresentationSource.FromVisual(_mainWindow).CompositionTarget.TransformFromDevice.M22;
            // For example, at 144 DPI unitsPerPixel is 96/144 ≈ 0.667, so a 1040-pixel working
            // area starting at 0 gives Top = −15 and a height of about 693 + 30 = 723.
            _mainWindow.Top = workArea.Top * unitsPerPixel - _deltaShadow;
            WindowHeight = workArea.Height * unitsPerPixel + 2 * _deltaShadow;

            MaximizeButtonStyle = _maximizeButtonStyleMaxed;
        }


        private Style _maximizeButtonStyle;

        #endregion //btnMaximize


        #region btnLike

        public BitmapImage LikeFacebookImage
        {
            get
            {
                // The first read builds both static images and starts on the normal one.
                if (_likeFacebookImageCurrent == null)
                {
                    SetLikeImage();
                    _likeFacebookImageCurrent = _likeFacebookImageNormal;
                }

                return _likeFacebookImageCurrent;
            }
            set
            {
                if (_likeFacebookImageCurrent == value) return;

                _likeFacebookImageCurrent = value;
                OnPropertyChanged();
            }
        }
        
        private BitmapImage _likeFacebookImageCurrent;

        /// <summary>
        /// Overwrites the shared static images; it runs whenever an instance's current image is
        /// still null.
        /// </summary>
        private static void SetLikeImage()
        {
            _likeFacebookImageNormal = new BitmapImage();
            _likeFacebookImageNormal.BeginInit();
            _likeFacebookImageNormal.UriSource = new System.Uri(Resources.ButtonLikeNormal, System.UriKind.Relative);
            _likeFacebookImageNormal.EndInit();

            _likeFacebookImageOver = new BitmapImage();
            _likeFacebookImageOver.BeginInit();
            _likeFacebookImageOver.UriSource = new System.Uri(Resources.ButtonLikeOver, System.UriKind.Relative);
            _likeFacebookImageOver.EndInit();
        }

        internal void ButtonLikeMouseEnter()
        {
            LikeFacebookImage = _likeFacebookImageOver;
        }

        internal void ButtonLikeMouseLeave()
        {
            LikeFacebookImage = _likeFacebookImageNormal;
        }

        internal void ButtonLikeMouseLeftButtonDown()
        {
            // The Uri constructor throws UriFormatException if the link resource is not an
            // absolute URI.
            LinkToSiteExecuted(new Uri(Resources.ButtonLikeLink));
        }
        #endregion //btnLike
        #endregion //COMMANDS


    }
}
