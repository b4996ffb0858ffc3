/*
 * Wraps one shared COM converter object in static state so the rest of the app can start, watch
 * and stop conversions. Initialize creates the converter, sets its license and loads the AV
 * library. If COM creation fails, it registers the DLL with regsvr32 and tries once more.
 * StartConvert applies thread priority, log path and log level, starts the converter and starts a
 * WinForms timer. Each timer tick polls every task and raises OnProgressInfo and OnTerminateInfo.
 * StartConvert expects a successful Initialize first, and FreeResources disposes the timer, so a
 * restart after it needs a new Initialize.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CAVEditLib;
using Sytemex.Converter.UI.Utils;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI.Model
{
    #region Delegates
    //=========================================================================
    public delegate void ProgressInfoHandler(ICProgressInfo progressInfo);
    public delegate void TerminateInfoHandler(ICTerminateInfo terminateInfo);
    #endregion

    //=============================================================================================
    /// <summary>
    /// Методы для конвертирования XV и XA файлов
    /// </summary>
    public static class CAVWrapper
    {
        /// <summary>
        /// Subfolder name appended to the application base directory and passed to LoadAVLib when
        /// the converter reports the AV library is not loaded yet.
        /// </summary>
        private const string LIBAV_PATH = "\\LibAV";
        /// <summary>
        /// COM server DLL looked up in the application base directory and passed to regsvr32 when
        /// creating the converter throws a COMException.
        /// </summary>
        private const string CAVEDIT_LIB_NAME = "CAVEditLib.dll";
        /// <summary>
        /// License name and key are passed together to SetLicenseKey right after the converter
        /// object is created.
        /// </summary>
        private const string SEED = "YOUR_LICENSE_NAME";
        private const string KEY = "YOUR_LICENSE_KEY";


        /// <summary>
        /// Written by ConverterLoadAVLib with the outcome of the check and load attempt; a failed
        /// load is only logged and does not stop Initialize.
        /// </summary>
        static bool _isLoadedAVLib = false;

        /// <summary>
        /// The converter instance shared by all static members; it stays null when OpenConverter
        /// fails, which the null checks in StopConvert, the tick handler, ConverterLoadAVLib and
        /// FreeResources account for.
        /// </summary>
        static ICAVConverter _Converter = null;

        /// <summary>
        /// Built once, when the class is first used, by joining the AppVM folder and the file name
        /// with no separator, so the file lands inside that folder only if the folder string ends
        /// with one.
        /// </summary>
        static string _logPath = AppVM.GetFolderForSaveLog() + "LogCAV.txt";
        /// <summary>
        /// Log level and thread priority are copied onto the converter on every StartConvert call,
        /// not at creation.
        /// </summary>
        static CLogLevel _logLevel = CLogLevel.cllDebug;
        static CThreadPriority _threadPriority = CThreadPriority.ctpHigher;
        /// <summary>
        /// Initialize overwrites this with the same formula; for example, 8 logical processors give
        /// 9 worker threads.
        /// </summary>
        static int _threadCount = Environment.ProcessorCount + 1;
        /// <summary>
        /// Created only in Initialize after the converter is open, so it stays null when COM
        /// creation fails.
        /// </summary>
        static System.Windows.Forms.Timer _timerConvert;

        /// <summary>
        /// Событие возникает при работе конвертирования и информирует о процессе работы каждого task
        /// </summary>
        public static event ProgressInfoHandler OnProgressInfo;

        /// <summary>
        /// Возникает, когда любой таск завершает работу
        /// </summary>
        public static event TerminateInfoHandler OnTerminateInfo;

        /// <summary>
        /// Null until Initialize succeeds, so callers must check it before use.
        /// </summary>
        public static ICAVConverter Converter
        {
            get { return _Converter; }
        }
        #region Методы

        //=========================================================================================
        //=========================================================================================
        //=========================================================================================
        //=========================================================================================
        //=========================================================================================
        //=========================================================================================
        //
        //   BEFORE CONVERT
        // 
        //=========================================================================================
        //=========================================================================================
        //=========================================================================================
        //=========================================================================================
        //=========================================================================================
        //=========================================================================================

        /// <summary>
        /// Создает объект конвертера
        /// </summary>
        public static void Initialize()
        {
            // When creation fails even after registration, initialization stops here: no license,
            // no AV library and no timer.
            if (!OpenConverter(true))
                return;
            _Converter.SetLicenseKey(SEED, KEY);
            ConverterLoadAVLib();

            _timerConvert = new System.Windows.Forms.Timer();
            _timerConvert.Tick += TimerConvert_Tick;

            _threadCount = GetCountThreads();
        }

        /// <summary>
        /// Метод для старта конвертирования
        /// </summary>
        public static void StartConvert()
        {
            // The settings are pushed before Start so they apply to this run, and they are logged
            // back from the converter so the log shows the values it actually holds.
            _Converter.ThreadPriority = _threadPriority;
            _Converter.LogPath = _logPath;
            _Converter.LogLevel = _logLevel;
            Logger.WriteInfo("ViderRender.StartConvert()",
                   string.Format("mConverter Params: ThreadPriority='{0}' LogPath='{1}'  LogLevel='{2}' mThreadCount='{3}'"
                          , _Converter.ThreadPriority
                          , _Converter.LogPath
                          , _Converter.LogLevel
                          , _threadCount));

            // The converter is started with the computed thread count before polling begins, so
            // the first tick reads tasks of a running converter.
            _Converter.Start(_threadCount);
            _timerConvert.Start();
        }

        /// <summary>
        /// Метод для остановки конвертирования
        /// </summary>
        public static void StopConvert()
        {
            // Returns quietly when Initialize never created the converter; otherwise it stops the
            // converter and then the polling timer, so no further events are raised.
            if (_Converter == null) return;
            _Converter.Stop(true);
            StopTimer();
        }


        /// <summary>
        /// Останавливает таймер информирующий о прогрессе конвертирования и событие
        /// </summary>
        public static void StopTimer()
        {
            // The timer exists only after a successful Initialize, hence the null check.
            if (_timerConvert != null)
                _timerConvert.Stop();
        }
        #endregion

        /// <summary>
        /// The first call passes true. On a COMException it registers the DLL and calls itself with
        /// false, so there are at most two creation attempts and only one registration. Exceptions
        /// other than COMException are not caught here.
        /// </summary>
        static bool OpenConverter(bool first)
        {
            try
            {
                _Converter = new CAVConverterClass();
            }
            catch (COMException ex)
            {
                if (first)
                {
                    if (RegisterCAVEditLib())
                    {
                        Logger.WriteWarning("OpenConverter()", "Был зарегистрирован СОМ объект CAVEditLib ");
                        // The retry passes false so that a second failure is logged and returns
                        // false instead of registering again.
                        return OpenConverter(false);
                    }
                    else
                    {
                        Logger.WriteError("OpenConverter()", "Попытка регистрации СОМ объекта CAVEditLib провалилась");
                        return false;
                    }

                }
                else
                {
                    Logger.WriteError("OpenConverter()", "Ошибка создания конвертера", ex);
                    return false;
                }
            }
            return true;
        }

        //-------------------------------------------------------------------------------------------
        /// <summary>
        /// Регистрирует библиотеку CAVEditLib.dll в Windows
        /// </summary>
        /// <returns>Если true, то регистрация прошла без ошибок, если false, то с ошибками</returns>
        private static bool RegisterCAVEditLib()
        {
            // Starts as true but is always replaced, either by the regsvr32 exit code or by false
            // in the catch.
            bool result = true;
            try
            {
                Logger.WriteWarning("ViderRender.RegisterCAVEditLib()", "Запущена регистрация CAVEditLib.dll");
                ProcessStartInfo info = new ProcessStartInfo();
                // regsvr32 is taken from the Windows system directory rather than resolved through
                // PATH.
                string fileName = Environment.SystemDirectory + "\\regsvr32.exe";
                var caveditlib = AppDomain.CurrentDomain.BaseDirectory + CAVEDIT_LIB_NAME;
                Logger.WriteInfo(string.Format("Looking for caveditlib in {0}", caveditlib));
                Logger.WriteInfo(string.Format("Looking for regsvr32 in {0}", fileName));
                
                // The DLL path is quoted so spaces in the install folder survive, and /s keeps
                // regsvr32 from showing its message boxes.
                info.Arguments = "\"" + caveditlib + "\" /s";
                info.FileName = fileName;
                info.CreateNoWindow = true;
                // Redirecting standard output requires UseShellExecute to be false.
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                
                Logger.WriteInfo(string.Format("StartInfo: {0} : {1}", info.FileName, info.Arguments));
                using (Process process = Process.Start(info))
                {
                    // Output is read to the end before WaitForExit, so a full output pipe cannot
                    // block the child process while this thread waits.
                    while (!process.StandardOutput.EndOfStream)
                        Logger.WriteInfo("Registration: " + process.StandardOutput.ReadLine());

                    process.WaitForExit();
                    // regsvr32 signals success with exit code 0; any other code makes registration
                    // count as failed.
                    result = process.ExitCode == 0;
                }
                Logger.WriteInfo("Registration CAVEDITLIB complete.");
            }
            catch (Exception e)
            {
                // Any exception, such as failing to start the process, is logged and turned into
                // false, which makes OpenConverter give up.
                Logger.WriteError("ViderRender.RegisterCAVEditLib()", "Ошибка при регистрации CAVEditLib.dll", e);
                result = false;
            }
            return result;
        }


        //============================================================================================
        //============================================================================================
        //============================================================================================
        //============================================================================================
        //============================================================================================
        //============================================================================================
        //
        //  ОБРАБОТКА СОБЫТИЙ
        // 
        //============================================================================================
        //============================================================================================
        //============================================================================================
        //============================================================================================
        //============================================================================================
        //============================================================================================
        /// <summary>
        /// Событие возникает при работе конвертирования и информирует о процессе работы каждого task
        /// </summary>
        static void TimerConvert_Tick(object sender, EventArgs e)
        {
            // No Interval is set on the timer, so it ticks at the WinForms default of 100 ms,
            // through the message loop of the thread that created it.
            if (_Converter == null || _threadCount <= 0) return;
            // TasksCount is read again on every iteration, so tasks added during the loop are also
            // visited.
            for (int i = 0; i < _Converter.TasksCount; i++)
            {
                // Progress is raised for every task on every tick, including finished ones, so
                // subscribers receive repeated updates.
                ICProgressInfo progressInfo = _Converter.get_ProgressInfo(i);

                if (OnProgressInfo != null) OnProgressInfo(progressInfo);

                // Termination info is raised only when it is not null, and again on each tick for
                // as long as the converter keeps returning it for that index.
                ICTerminateInfo terminateInfo = _Converter.get_TerminateInfo(i);
                if (terminateInfo != null)
                {
                    if (OnTerminateInfo != null) OnTerminateInfo(terminateInfo);
                }
            }
        }
        /// <summary>
        /// Returns one more than the number of logical processors, for example 5 on a 4-processor
        /// machine.
        /// </summary>
        private static int GetCountThreads()
        {
            // свойство ProcessorCount возвращает количество логических процессоров в системе.
            return Environment.ProcessorCount + 1;
        }

        /// <summary>
        /// First asks the converter whether the library is already loaded and loads it from the
        /// LibAV folder only if not; a failed load is logged.
        /// </summary>
        static void ConverterLoadAVLib()
        {
            if (_Converter == null) return;
            _isLoadedAVLib = _Converter.AVLibLoaded();
            if (!_isLoadedAVLib)
            {
                string libPath = System.AppDomain.CurrentDomain.BaseDirectory + LIBAV_PATH;
                _isLoadedAVLib = _Converter.LoadAVLib(libPath);
                if (!_isLoadedAVLib)
                {
                    Logger.WriteError("ViderRender.AddFileToConvert()",
                            "Не загружена библиотека AVLib по пути: " + libPath);
                }
            }
        }
        /// <summary>
        /// Clears the converter's tasks and disposes the timer; a disposed timer cannot be started
        /// again, so StartConvert needs a fresh Initialize after this.
        /// </summary>
        public static void FreeResources()
        {
            if (_Converter != null)
                _Converter.ClearTasks();
            if (_timerConvert != null)
                _timerConvert.Dispose();
        }
    }

}
