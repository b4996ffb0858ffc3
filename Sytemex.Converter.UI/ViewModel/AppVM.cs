/*
 * Holds the application-wide state that the view models share. One AppVM, registered when the App
 * builds it, owns the web manager, the UI dispatcher, the main window and the close permission
 * flag. Construction picks and applies the UI language. InitializeSystem can then redirect console
 * output to a log file, and it logs facts about the environment. Form switching calls are passed
 * on to the main window, which must first be registered with SetMainWindow. While a conversion
 * runs, a window close is stopped and handed to OnClosing subscribers. Close and Dispose shut down
 * the console writer and then the logger.
 */
using System;
using System.Windows;
using System.Threading;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Threading;
using Sytemex.Converter.UI.Utils;
using System.Windows.Media;
using System.IO;
using System.Drawing.Drawing2D;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.Controls;

namespace Sytemex.Converter.UI.ViewModel
{
    sealed class AppVM : IDisposable
    {
        internal Sytemex.Converter.UI.Model.WebManager Web { get { return _web; } }

        /// <summary>
        /// Leaves every field unset, so the internal constructor must run first for Instance to be
        /// usable by DoEvents and the form methods.
        /// </summary>
        AppVM()
        {
        }

        internal AppVM(App application)
        {
            _application = application;
            // Registers this object as the one Instance returns, which replaces any lazily made
            // fallback.
            _appVM = this;

            _web = new Model.WebManager(CultureInfo.CurrentUICulture.ToString(), AppVersion, Config.Instance.LastCheckDateAndTime);

            // An empty stored language is replaced by the system UI language's two-letter code,
            // for example "de" from "de-DE", and written back to the config before it is applied.
            if (string.IsNullOrEmpty(Config.Instance.ActiveLanguage))
            {
                Config.Instance.ActiveLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }
            SetLanguage(Config.Instance.ActiveLanguage);

            // Captured on the constructing thread, which must be the UI thread because DoEvents
            // pumps this dispatcher.
            _uiDispatcher = Dispatcher.CurrentDispatcher;
        }

        public event EventHandler OnClosing;
        public event EventHandler OnAlertClosed;
        /// <summary>
        /// Gates Exit. SetMainWindow sets it to true, and it is cleared while a close requested
        /// during conversion waits for the stop prompt.
        /// </summary>
        public bool CanClose { get; set; }

        /// <summary>
        /// Writes the version, executable timestamp, OS, CPU count, CLR, base folder, render tier
        /// and screen geometry to the log. Any exception is logged rather than thrown, so startup
        /// continues.
        /// </summary>
        private void TestEnvironment()
        {
            try
            {
                Logger.WriteInfo("TestEnvironment()", "Application Version = " + AppVersion.ToString());

                FileInfo fi = new FileInfo(Application.ResourceAssembly.Location);
                if (fi.Exists)
                    Logger.WriteInfo("TestEnvironment()", "Sytemex.Converter.UI.exe: Date = " + fi.LastWriteTime.ToLongDateString() + " " + fi.LastWriteTime.ToLongTimeString());

                Logger.WriteInfo("TestEnvironment()", "OSVersion = " + Environment.OSVersion);
                Logger.WriteInfo("TestEnvironment()", "ProcessorCount = " + Environment.ProcessorCount);

                Logger.WriteInfo("TestEnvironment()", "CLR Version = " + Environment.Version);

                Logger.WriteInfo("TestEnvironment()", "BaseDirectory = " + AppDomain.CurrentDomain.BaseDirectory);

                Logger.WriteInfo("TestEnvironment()", "RenderCapability.Tier = " + RenderCapability.Tier);
                // The rendering tier level sits in the high word of Tier, so shifting right by 16
                // yields 0, 1 or 2.
                Logger.WriteInfo("TestEnvironment()", "RenderCapability.Tier = " + (RenderCapability.Tier >> 16));


                System.Windows.Forms.Screen[] aScreens =
                    System.Windows.Forms.Screen.AllScreens;

                Logger.WriteInfo("TestEnvironment()", "ScreenCount = " + aScreens.Length);


                System.Windows.Forms.Screen primaryScreen =
                    System.Windows.Forms.Screen.PrimaryScreen;

                Logger.WriteInfo("TestEnvironment()", "PrimaryScreen.WorkingArea = " + primaryScreen.WorkingArea);
                Logger.WriteInfo("TestEnvironment()", "PrimaryScreen.Bounds = " + primaryScreen.Bounds);
                Logger.WriteInfo("TestEnvironment()", "PrimaryScreen.BitsPerPixel = " + primaryScreen.BitsPerPixel);

                int pos = 1;
                foreach (System.Windows.Forms.Screen scr in aScreens)
                {
                    if (scr != primaryScreen)
                    {
                        Logger.WriteInfo("TestEnvironment()", "Screen(" + pos + ").WorkingArea = " + scr.WorkingArea);
                        Logger.WriteInfo("TestEnvironment()", "Screen(" + pos + ").Bounds = " + scr.Bounds);

                        pos++;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError("TestEnvironment()", "Ошибка во время сбора сисетмных параметров: ", ex);
            }
        }

        /// <summary>
        /// With this value redirection is off and SetConsoleOut returns at once. Logs for installs
        /// under Program Files go to the temp folder while _setWriteFileToTemp stays true.
        /// </summary>
        private static bool _redirectConsoleToFile = false;
        private static bool _setWriteFileToTemp = true;
        private static StreamWriter _consoleWriter = null;
        private static string _strConsoleFile;

        private App _application;
        private MainWindow _mainWindow;
        private static AppVM _appVM;

        /// <summary>
        /// Lazily creates a bare AppVM if read before the App-built one exists. The internal
        /// constructor later overwrites _appVM, so a bare one made earlier is dropped.
        /// </summary>
        public static AppVM Instance
        {
            get
            {
                if (_appVM == null)
                    _appVM = new AppVM();

                return _appVM;
            }
        }

        internal void InitializeSystem()
        {
            SetConsoleOut();
            TestEnvironment();
            
        }

        private static void SetConsoleOut()
        {
            if (!_redirectConsoleToFile)
                return;

            if (_consoleWriter != null)
                return;

            try
            {
                string strAppName = "Sytemex.VideoConvertor.Console.log";
                string strConsoleFile = GetFolderForSaveLog() + strAppName;

                _strConsoleFile = strConsoleFile;
                // Opens in append mode so earlier sessions stay in the file. AutoFlush pushes each
                // line to disk without explicit Flush calls.
                _consoleWriter = new StreamWriter(strConsoleFile, true);
                _consoleWriter.AutoFlush = true;
            }
            catch (Exception ex)
            {
                // On failure the console stays unredirected and the error goes to the original
                // console output.
                Console.WriteLine("SetConsoleOut(): " + ex.Message);
            }

            if (_consoleWriter != null)
            {
                DateTime curTime = DateTime.Now;
                string curTimeStr = string.Format(CultureInfo.InvariantCulture, "{0} {1}:{2}:{3}.{4} ", curTime.ToShortDateString(), curTime.Hour, curTime.Minute, curTime.Second, curTime.Millisecond);

                Console.SetOut(_consoleWriter);
                Console.WriteLine("{0} - Все консольные записи перенаправлены в файл '{1}'", curTimeStr, _strConsoleFile);
            }
        }

        #region Helper
        /// <summary>
        /// For a base folder starting with C:\Program Files (matched case-insensitively, so Program
        /// Files (x86) matches too), logs go to the temp folder, or to LocalApplicationData when
        /// _setWriteFileToTemp is false. Otherwise they go to the application folder. A Sytemex.Log
        /// subfolder is created if missing and returned with a trailing backslash, so callers can
        /// append file names directly. For example, D:\Tools\Sytemex\ gives
        /// D:\Tools\Sytemex\Sytemex.Log\.
        /// </summary>
        internal static string GetFolderForSaveLog()
        {
            string strAppFolder = AppDomain.CurrentDomain.BaseDirectory;
            string filePath;

            if (strAppFolder.StartsWith(@"C:\Program Files", true, CultureInfo.InvariantCulture))
            {
                if (_setWriteFileToTemp)
                    filePath = System.IO.Path.GetTempPath();
                else
                    filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            }
            else
                filePath = strAppFolder;

            DirectoryInfo tempInfo = new DirectoryInfo(filePath);
            DirectoryInfo logFolder = new DirectoryInfo(tempInfo.FullName + "\\Sytemex.Log");

            if (!logFolder.Exists)
                logFolder.Create();

            return logFolder.FullName + @"\";
        }

        /// <summary>
        /// Makes the same choice without the temp option: installs under C:\Program Files use
        /// LocalApplicationData and others use the application folder. A Sytemex.VideoConverter
        /// subfolder is created if missing and returned with a trailing backslash.
        /// </summary>
        internal static string GetFolderForAppData()
        {
            string strAppFolder = AppDomain.CurrentDomain.BaseDirectory;
            string filePath;

            if (strAppFolder.StartsWith(@"C:\Program Files", true, CultureInfo.InvariantCulture))
                filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            else
                filePath = strAppFolder;

            DirectoryInfo appDataInfo = new DirectoryInfo(filePath);
            DirectoryInfo appFolder = new DirectoryInfo(appDataInfo.FullName + "\\Sytemex.VideoConverter");

            if (!appFolder.Exists)
                appFolder.Create();

            return appFolder.FullName + @"\";
        }
        #endregion

        #region ExitApplication
        /// <summary>
        /// The console writer is closed before the logger is disposed. Dispose also routes here.
        /// </summary>
        internal static void Close()
        {
            ConsoleWriterClose();
            LoggerClose();
        }

        private static void LoggerClose()
        {
            Logger.Instance.Dispose();
        }

        /// <summary>
        /// Does nothing when redirection never happened. Otherwise it writes a closing timestamp
        /// line and a blank line, then flushes and closes the file.
        /// </summary>
        private static void ConsoleWriterClose()
        {
            if (_consoleWriter == null)
                return;

            DateTime curTime = DateTime.Now;
            string curTimeStr = string.Format(CultureInfo.InvariantCulture, "{0} {1}:{2}:{3}.{4} ", curTime.ToShortDateString(), curTime.Hour, curTime.Minute, curTime.Second, curTime.Millisecond);

            _consoleWriter.WriteLine("{0} - Консоль закрито", curTimeStr);
            _consoleWriter.WriteLine();
            _consoleWriter.Flush();
            _consoleWriter.Close();
        }

        /// <summary>
        /// Closing only starts while CanClose is true, and the window's Closing handler may still
        /// cancel it.
        /// </summary>
        internal void Exit()
        {
            if(CanClose)
                _mainWindow.Close();
        }

        #endregion ExitApplication

        #region DoEvents
        private static DispatcherOperationCallback _exitFrameCallback = new DispatcherOperationCallback(ExitFrame);

        private static object ExitFrame(object state)
        {
            DispatcherFrame frame = state as DispatcherFrame;
            frame.Continue = false;
            return null;
        }

        /// <summary>
        /// Processes pending dispatcher work. The exit callback is queued at Background priority
        /// and a nested frame is pushed, so higher-priority work such as input and rendering runs
        /// before the callback ends the frame. If the frame ended some other way, the queued
        /// callback is aborted so it does not stay in the queue.
        /// </summary>
        public static void DoEvents()
        {
            // Ручной вызов DispatcherPriority.Background 
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherOperation exitOp =
                        Instance._uiDispatcher.BeginInvoke(DispatcherPriority.Background,
                        _exitFrameCallback, frame);
            Dispatcher.PushFrame(frame);
            if (exitOp.Status != DispatcherOperationStatus.Completed)
            {
                exitOp.Abort(); // Пропускает ожидание завершения аборта
            }
        } 
        #endregion DoEvents


        #region Form

        internal void ShowFileListToConvert()
        {
            if (_mainWindow != null)
                _mainWindow.SetWorkForm();
        }

        internal event EventHandler OnLostFocus;

        /// <summary>
        /// Must be called before the form methods below, which use _mainWindow without a null
        /// check. It also hooks activation, deactivation and closing, and allows closing.
        /// </summary>
        internal void SetMainWindow(MainWindow mainWindow)
        {
            this._mainWindow = mainWindow;
            _mainWindow.Activated += new EventHandler(MainWindow_Activated);
            _mainWindow.Deactivated += new EventHandler(MainWindow_Deactivated);
            _mainWindow.Closing += new CancelEventHandler(MainWindow_Closing);

            CanClose = true;
        }

        /// <summary>
        /// When a conversion is running and a subscriber is present, the close is cancelled and
        /// OnClosing is raised instead. The subscriber later calls Exit, and the close only goes
        /// through if IsConverting reports false by then. With no subscriber the window closes even
        /// mid-conversion.
        /// </summary>
        void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if (OnClosing != null && FilesController.Instance.IsConverting)
            {
                OnClosing(this, null);
                e.Cancel = true;
            }
        }

        internal bool MainFormIsVisible
        {
            get { return _mainFormIsVisible; }
            set { _mainFormIsVisible = value; }
        }
        private bool _mainFormIsVisible;

        private void MainWindow_Activated(object sender, EventArgs e)
        {
            MainFormIsVisible = true;
        }
        private void MainWindow_Deactivated(object sender, EventArgs e)
        {
            MainFormIsVisible = false;

            if (OnLostFocus != null)
                OnLostFocus(null, null);
        }

        internal void SetConvertForm()
        {
            _mainWindow.SetConvertForm();
        }

        internal void ShowStartForm()
        {
            _mainWindow.SetStartForm();
        }

        internal void SetWaitForm()
        {
            _mainWindow.SetWaitForm();
        }

        internal void RestorePreviousForm()
        {
            _mainWindow.RestorePreviousForm();
        }

        internal void RemoveWaitForm()
        {
            _mainWindow.RemoveWaitForm();
        }
        #endregion Form

        /// <summary>
        /// Sets the UI culture of the current thread only. An unknown code is logged and the
        /// previous culture is kept.
        /// </summary>
        internal void SetLanguage(string languageISOCode)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(languageISOCode);
            }
            catch (Exception e)
            {
                Logger.WriteError("SetLanguage()", "Ошибка при попытке установки культуры", e);
            }
        }

        public Version AppVersion
        {
            get
            {
                return Application.ResourceAssembly.GetName().Version;
            }
        }


        /// <summary>
        /// Read from the current thread's UI culture, so it follows SetLanguage. For example, he-IL
        /// reduces to he and gives RightToLeft, while en-US gives LeftToRight.
        /// </summary>
        internal FlowDirection FlowDirection
        {
            get
            {
                string isoLang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
                switch (isoLang)
                {
                    case "ar": //arabic
                    case "fa": //Persian
                    case "he": //Hebrew
                        return FlowDirection.RightToLeft;
                    default:
                        return FlowDirection.LeftToRight;
                }
            }
        }

        /// <summary>
        /// Gives the screen x of the window's left edge shifted by the shadow margin, or 0 before a
        /// window is registered. With Left 100 and DeltaShadow 10 it gives 110.
        /// </summary>
        public double GetLeft()
        {
            if (_mainWindow == null)
                return 0;
            return _mainWindow.Left + _mainWindow.DeltaShadow;
        }

        /// <summary>
        /// The right-edge counterpart: with Left 100, ActualWidth 800 and DeltaShadow 10 it gives
        /// 910.
        /// </summary>
        public double GetRight()
        {
            if (_mainWindow == null)
                return 0;
            return _mainWindow.Left + _mainWindow.ActualWidth + _mainWindow.DeltaShadow;
        }

        private System.Windows.Threading.Dispatcher _uiDispatcher;
        private Model.WebManager _web;
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// OnAlertClosed fires after the window has hidden the alert, so listeners see it closed.
        /// </summary>
        internal void CloseFileAlertForm()
        {
            _mainWindow.CloseFileAlertForm();
            if (OnAlertClosed != null)
                OnAlertClosed(this, null);
        }

        internal void ShowFileAlertForm(string[] files)
        {
            _mainWindow.ShowFileAlertForm(files);
        }
    }
}
