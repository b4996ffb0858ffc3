using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using CAVEditLib;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    /// <summary>
    /// Probes the files added to the list and converts the files of a run one at a time through
    /// CAVWrapper, each through its ConversionTaskManager.
    /// </summary>
    public class VideoRenderer
    {
        private const string LIBAV_FOLDER = "LibAV";
        private const int TAPE_IMAGES_COUNT = 5;

        private static VideoRenderer _instance;
        public static VideoRenderer Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new VideoRenderer();
                return _instance;
            }
        }

        /// <summary>
        /// The frame every joined file is fitted into; CTMSplit sets it from the first file of the run.
        /// </summary>
        internal static FrameSize RecommendedFrameSize { get; set; }

        public string OutputDirectory { get; set; }

        public bool IsNeedJoinFiles { get; set; }

        private ICAVPrope _prope;

        /// <summary>
        /// The files of the run, in the order they are converted.
        /// </summary>
        private List<FileForConvert> _files = new List<FileForConvert>();
        private int _fileIndex = -1;

        private ConversionTaskManager _taskManager;
        /// <summary>
        /// CTMSplit keeps its state over all files of a run and over both passes of the join.
        /// </summary>
        private ConversionTaskManager _joinTaskManager;

        /// <summary>
        /// Set while a task runs in the engine. The engine holds one task at a time and CAVWrapper
        /// repeats its terminate report on every tick, so only the first report is acted on.
        /// </summary>
        private bool _isTaskRunning;
        /// <summary>
        /// Changed by ConvertStop, so a handler that stopped the run in between goes no further.
        /// </summary>
        private int _runNumber;

        private VideoRenderer()
        {
            CAVWrapper.Initialize();
            CAVWrapper.OnProgressInfo += CAVWrapper_OnProgressInfo;
            CAVWrapper.OnTerminateInfo += CAVWrapper_OnTerminateInfo;
        }

        #region Probe

        /// <summary>
        /// Fills the duration, formats, original frame size and up to five frames spread over the
        /// file. A file that cannot be read keeps what is known; the error is logged.
        /// </summary>
        internal void ReadFileDataInputOption(FileForConvert file)
        {
            var images = new List<BitmapImage>();
            try
            {
                ICAVPrope prope = GetPrope();

                if (!prope.LoadFile(file.FileInfo.FullName, string.Empty))
                {
                    Logger.WriteError("VideoRenderer.ReadFileDataInputOption()", "Не удалось прочитать файл '" + file.FileInfo.FullName + "'");
                    return;
                }

                long duration = prope.FileStreamInfo.Duration;
                if (duration > 0)
                    file.Duration = duration;

                if (prope.AudioStreamCount > 0)
                    file.FormatAudio = prope.FirstAudioStreamInfo.CodecName;

                if (prope.VideoStreamCount > 0)
                {
                    CVideoStreamInfo videoInfo = prope.FirstVideoStreamInfo;
                    file.FormatVideo = videoInfo.CodecName;
                    file.VideoOriginalWidth = videoInfo.Width;
                    file.VideoOriginalHeight = videoInfo.Height;

                    ReadTapeImages(prope, file.Duration, images);
                }

                prope.CloseFile();
            }
            catch (Exception ex)
            {
                Logger.WriteError("VideoRenderer.ReadFileDataInputOption()", "Ошибка при чтении файла '" + file.FileInfo.FullName + "'", ex);
            }
            finally
            {
                file.SetImages(images.ToArray());
            }
        }

        private ICAVPrope GetPrope()
        {
            if (_prope == null)
            {
                _prope = new CAVPropeClass();
                if (!_prope.AVLibLoaded())
                {
                    string libPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LIBAV_FOLDER);
                    if (!_prope.LoadAVLib(libPath))
                        Logger.WriteError("VideoRenderer.GetPrope()", "Не загружена библиотека AVLib по пути: " + libPath);
                }
            }
            return _prope;
        }

        /// <summary>
        /// Takes the frames at 1/6 ... 5/6 of the duration (only the first one when the duration
        /// is unknown).
        /// </summary>
        private static void ReadTapeImages(ICAVPrope prope, long duration, List<BitmapImage> images)
        {
            int streamIndex = prope.FirstVideoStreamIndex;
            int count = duration > 0 ? TAPE_IMAGES_COUNT : 1;

            for (int i = 1; i <= count; i++)
            {
                long pts = duration * i / (TAPE_IMAGES_COUNT + 1);

                if (!prope.Seek(pts, CSeekFlag.csfBackward) || !prope.Decode(streamIndex))
                    continue;

                string frameFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
                try
                {
                    prope.SaveCurrentFrame(frameFile);

                    var image = new BitmapImage();
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.UriSource = new Uri(frameFile, UriKind.Absolute);
                    image.EndInit();

                    images.Add(image);
                }
                finally
                {
                    if (File.Exists(frameFile))
                        File.Delete(frameFile);
                }
            }
        }

        #endregion

        #region Tasks

        internal void ClearTask()
        {
            _files.Clear();
            _fileIndex = -1;
        }

        internal void AddTask(FileForConvert file)
        {
            _files.Add(file);
        }

        /// <summary>
        /// Puts the run's files back into the list, where the join left only one entry.
        /// </summary>
        internal void RestoreFiles()
        {
            FilesController.Instance.ClearCollection();

            foreach (FileForConvert file in _files)
                FilesController.Instance.InsertFile(file, null);
        }

        #endregion

        #region Run

        internal void StartConvert()
        {
            Logger.WriteInfo("VideoRenderer.StartConvert()", "Файлов для конвертации: " + _files.Count);

            // The quality slider and the custom settings change the item after it was last
            // initialized, so its values are read afresh for the run.
            DeviceManager.Instance.SelectedDeviceItem.Initialize();

            _fileIndex = -1;
            StartNextFile();
        }

        internal void ConvertPause()
        {
            CAVWrapper.Converter.Pause();
        }

        internal void ConvertContinue()
        {
            CAVWrapper.Converter.Resume();
        }

        internal void ConvertStop()
        {
            Logger.WriteInfo("VideoRenderer.ConvertStop()", "Остановка конвертации");

            _runNumber++;
            _isTaskRunning = false;

            CAVWrapper.StopConvert();

            ResetRun();
        }

        private void ResetRun()
        {
            if (_taskManager != null)
                _taskManager.ResetState();
            if (_joinTaskManager != null && _joinTaskManager != _taskManager)
                _joinTaskManager.ResetState();

            ClearRun();
        }

        private void ClearRun()
        {
            _taskManager = null;
            _joinTaskManager = null;
            _fileIndex = -1;
            RecommendedFrameSize = null;
        }

        private void StartNextFile()
        {
            _fileIndex++;

            if (_fileIndex >= _files.Count)
            {
                OnAllFilesCompleted();
                return;
            }

            if (_joinTaskManager != null)
                _taskManager = _joinTaskManager;
            else
            {
                _taskManager = ConversionTaskManager.GetTaskManager(false);
                if (_taskManager is CTMSplit)
                    _joinTaskManager = _taskManager;
            }

            StartTask();
        }

        /// <summary>
        /// Runs the current file once through the engine; the manager may ask for more runs.
        /// </summary>
        private void StartTask()
        {
            FileForConvert file = _files[_fileIndex];
            ICAVConverter converter = CAVWrapper.Converter;

            try
            {
                _taskManager.SetFileForConvert(file);

                converter.ClearTasks();

                if (!converter.AVPrope.LoadFile(file.FileInfo.FullName, string.Empty))
                    throw new InvalidOperationException("Couldn't open the file '" + file.FileInfo.Name + "'");

                var options = new OutputVideoOptions();
                options.SetConverter(converter);
                options.InitInputOptions();

                _taskManager.SetOutputOptions(converter, options);

                string outputFileName = converter.OutputOptions.FileName;
                file.FileInfoResultConvert = new FileInfo(outputFileName);
                file.IsConverting = true;

                converter.AddTask(file.FileInfo.FullName, outputFileName);
                _isTaskRunning = true;

                Logger.WriteInfo("VideoRenderer.StartTask()", "'" + file.FileInfo.FullName + "' -> '" + outputFileName + "'");

                CAVWrapper.StartConvert();
            }
            catch (Exception ex)
            {
                Logger.WriteError("VideoRenderer.StartTask()", "Ошибка при запуске конвертации файла '" + file.FileInfo.FullName + "'", ex);
                _isTaskRunning = false;
                OnTaskTerminated(true, ex.Message);
            }
        }

        private void CAVWrapper_OnProgressInfo(ICProgressInfo progressInfo)
        {
            if (!_isTaskRunning)
                return;

            _taskManager.OnProgressInfo(progressInfo);
        }

        private void CAVWrapper_OnTerminateInfo(ICTerminateInfo terminateInfo)
        {
            if (!_isTaskRunning)
                return;

            // Cleared first: the managers may pump messages (adding the joined file), and the
            // timer must not bring the same report in again meanwhile.
            _isTaskRunning = false;

            OnTaskTerminated(terminateInfo.Errored, terminateInfo.ErrorMessage);
        }

        private void OnTaskTerminated(bool errored, string errorMessage)
        {
            int runNumber = _runNumber;

            if (errored)
            {
                Logger.WriteWarning("VideoRenderer.OnTaskTerminated()", "Ошибка конвертации: " + errorMessage);
                _taskManager.OnCompletedError(errorMessage);
            }
            else
                _taskManager.OnCompleted();

            // CTMSplit stops the whole run when its first pass fails.
            if (runNumber != _runNumber)
                return;

            if (_taskManager.IsConversionComplete)
                StartNextFile();
            else
                StartTask();
        }

        private void OnAllFilesCompleted()
        {
            CAVWrapper.StopTimer();

            if (_taskManager == null || _taskManager.OnAllCompleted())
            {
                Logger.WriteInfo("VideoRenderer.OnAllFilesCompleted()", "Конвертация завершена");

                ClearRun();

                FilesController.Instance.ConvertCompleted();
            }
            else
            {
                // The join's first pass has put the joined file in the list; the second pass
                // converts it with the same join manager.
                FilesController.Instance.StartConvert(true);
            }
        }

        #endregion
    }
}
