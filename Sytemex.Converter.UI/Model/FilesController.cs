/*
 * Keeps the single list of files shown for conversion and drives the conversion lifecycle over it.
 * Files arrive through the FilesInput processed-file event and are appended once adding finishes.
 * NormalizeFileList runs after every change: it pads the list with empty placeholder items to fit
 * the visible work area and appends one trailing item. Start, stop, pause, reset and restart calls
 * pass through to the VideoRenderer singleton while updating per-file flags. The private
 * converted-mode flag links these paths, because normalization reads it to decide whether the
 * trailing item shows the clear button.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    public class FilesController
    {
        // Singleton

        private static FilesController _instance;
        /// <summary>
        /// Creates the instance lazily on first access. Static members such as
        /// HeightFileListWorkArea and IsDragFilesEnabled also go through here, so setting them can
        /// create the instance.
        /// </summary>
        public static FilesController Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new FilesController();
                return _instance;
            }
        }

        protected FilesController()
        {
            // The handler is attached for the instance's whole lifetime and is never detached.
            FilesInput.OnProcessedFile += FilesInput_OnProcessedFile;
        }

        private void FilesInput_OnProcessedFile(object sender, AddingFilesEventArgs e)
        {
            // Only the finished notification changes the list. Start and per-file notifications
            // are ignored.
            if (e is StartedAddingFilesEventArgs)
            {
            }
            else if (e is AddingCurrentFileEventArgs)
            {
                return;
            }
            else if (e is FinishedAddingFilesEventArgs)
            {
                FinishedAddingFilesEventArgs ev = e as FinishedAddingFilesEventArgs;
                // An interrupted add discards the whole batch, so none of its files are appended.
                if (ev.IsInterrupted)
                    return;

                foreach (FileForConvert file in ev.Files) _fileForConvertCollection.Add(file);

                NormalizeFileList();
            }
        }

        private ObservableCollection<FileForConvert> _fileForConvertCollection = new ObservableCollection<FileForConvert>();
        public ObservableCollection<FileForConvert> FileForConvertCollection
        {
            get { return _fileForConvertCollection; }
        }

        /// <summary>
        /// This is the number of rows that fit the work area, including the trailing item. It is
        /// recomputed from HeightFileListWorkArea.
        /// </summary>
        private static int _normalizedCountFiles = 6;
        public static int NormalizedCountFiles
        {
            get { return _normalizedCountFiles; }
        }

        private static int _oneFileHeight = 70;
        private static int _fileListWorkAreaHeight = 460;
        public static int HeightFileListWorkArea
        {
            get { return _fileListWorkAreaHeight; }
            set
            {
                if (_fileListWorkAreaHeight == value)
                    return;

                _fileListWorkAreaHeight = value;

                // Integer division truncates the row count. For example, 460 / 70 gives 6 and 600
                // / 70 gives 8, so a height change re-normalizes only when it crosses a multiple
                // of 70.
                int normalizedCount = _fileListWorkAreaHeight / _oneFileHeight;

                if (normalizedCount == _normalizedCountFiles)
                    return;

                _normalizedCountFiles = normalizedCount;
                Instance.NormalizeFileList();

            }
        }

        private static bool _isDragFilesEnabled = false;
        public static bool IsDragFilesEnabled
        {
            get { return _isDragFilesEnabled; }
            set
            {
                if (_isDragFilesEnabled == value) return;
                _isDragFilesEnabled = value;

                // Each non-empty file re-evaluates whether its video name can be edited.
                Instance.RefreshAllEnabledVideoName();
            }
        }

        private static void CopySubtitleFileToOutput(FileForConvert item)
        {
            // Files that have no subtitle or no conversion result are skipped without doing
            // anything.
            if (item.SubtitleFile == null || item.FileInfoResultConvert == null)
                return;

            // The subtitle goes beside the converted file under its name: "clip.mp4" and "subs.srt"
            // give "clip.srt".
            string target = Path.Combine(item.FileInfoResultConvert.DirectoryName,
                Path.GetFileNameWithoutExtension(item.FileInfoResultConvert.Name) + item.SubtitleFile.Extension);
            try
            {
                // Passing true overwrites an existing subtitle file with the same target name.
                item.SubtitleFile.CopyTo(target, true);
            }
            catch (Exception e)
            {
                // A copy failure is logged and not rethrown, so the loop in ConvertCompleted moves
                // on to the next file.
                Logger.WriteError("FilesController.CopySubtitleFileToOutput()", "Не удалось скопировать файл субтитров в " + target, e);
            }
        }

        private void NormalizeFileList()
        {
            DateTime tb = DateTime.Now;
            // This condition is true whenever any item is empty. All empty items, both padding and
            // the old trailing item, are then removed before the list is rebuilt.
            if (GetCountFiles() < _fileForConvertCollection.Count)
            {

                List<FileForConvert> lst = new List<FileForConvert>();
                foreach (FileForConvert f in _fileForConvertCollection)
                    if (f.IsEmpty)
                        lst.Add(f);

                foreach (FileForConvert f in lst)
                    _fileForConvertCollection.Remove(f);
            }

            // The list is padded to one less than the normalized count. For example, with a count
            // of 6 and 2 real files it adds 3 empty items, and the trailing item makes 6. With 7
            // real files no padding is added.
            if (_fileForConvertCollection.Count < _normalizedCountFiles - 1)
            {
                while (_fileForConvertCollection.Count < _normalizedCountFiles - 1)
                    _fileForConvertCollection.Add(new FileForConvert());
            }

            FileForConvert clearButtonItem = new FileForConvert();
            // While a conversion runs, the trailing item is added without the clear-button flag.
            if (!_isConvertedMode) clearButtonItem.IsContentClearButton = true;
            _fileForConvertCollection.Add(clearButtonItem);

            TimeSpan ts = DateTime.Now.Subtract(tb);
            Logger.WriteInfo("FilesController.NormalizeFileList()", "Нормализация выполнена за " + ts.TotalMilliseconds + " mc.");
        }

        // Функция получения количества заполненных файлов.
        public int GetCountFiles()
        {
            // Counts only non-empty items, so padding does not count toward the total.
            int countFiles = 0;
            foreach (FileForConvert f in _fileForConvertCollection)
                if (!f.IsEmpty) countFiles++;

            return countFiles;
        }

        // Метод очистки списка
        public void ClearCollection()
        {
            // The list is rebuilt right away, so after clearing it still holds padding and a
            // trailing item, not zero items.
            _fileForConvertCollection.Clear();
            NormalizeFileList();
        }

        // Метод обновления
        public void Refresh()
        {
            NormalizeFileList();
        }

        /// <summary>
        /// Получить полную информацию первого файла
        /// </summary>
        /// <returns></returns>
        internal FileForConvert GetFirstFileInfo()
        {
            // Returns the first item whose file currently exists on disk, skipping padding and
            // missing files. It returns null if there is none.
            if (_fileForConvertCollection.Count == 0) return null;
            foreach (FileForConvert file in _fileForConvertCollection)
                if (file.FileInfo != null && file.FileInfo.Exists)
                    return file;
            return null;
        }

        internal static void AddFilesByDialog(bool removeOpenedFile)
        {
            try
            {
                // When replacing the list, the old entries are cleared before the dialog opens,
                // and renderer tasks are cleared after it. Any exception is logged and swallowed.
                if (removeOpenedFile) Instance.ClearCollection();
                FilesInput.AddFilesByDialog();
                if (removeOpenedFile) VideoRenderer.Instance.ClearTask();
            }
            catch (Exception e)
            {
                Logger.WriteError("AddFilesByDialog()", "Ошибка во время формирования списка файлов: ", e);
            }
        }

        internal static void AddFiles(bool removeOpenedFile, string[] fileNames)
        {
            try
            {   
                if (removeOpenedFile) Instance.ClearCollection();
                // Behaves like AddFilesByDialog but takes the names directly. CreateSplitFile
                // calls it with false so the renderer's queued tasks survive.
                FilesInput.AddFiles(fileNames);
                if (removeOpenedFile) VideoRenderer.Instance.ClearTask();
            }
            catch (Exception e)
            {
                Logger.WriteError("AddFiles()", "Ошибка во время формирования списка файлов: ", e);
            }
        }

        internal void StartConvert(bool skipSplitFileAdd)
        {
            Logger.WriteInfo("FilesController.StartConvert()", "Выполняется запуск конвертации файлов");

            // With no filled files this returns before the mode flag or renderer state changes.
            if (GetCountFiles() == 0) return;
            _isConvertedMode = true;

            // Old tasks are dropped before the current batch is queued, so restarting does not
            // enqueue files twice.
            VideoRenderer.Instance.ClearTask();

            // убираем склеивание, если выбрано устройство youtube
            if (DeviceManager.Instance.IsSelectedDeviceYoutube)
                VideoRenderer.Instance.IsNeedJoinFiles = false;

            foreach (FileForConvert item in FileForConvertCollection)
            {
                // Already converted and failed files are left alone. Pending ones are marked
                // started, and only those with a FileInfo are queued.
                if (!item.IsConverted && !item.IsEmpty && !item.IsErrorConverted)
                {
                    item.IsConvertProcessStarted = true;

                    if (!_fileForConvertCollection.Contains(item))
                        _fileForConvertCollection.Add(item);

                    if (item.FileInfo != null) 
                        VideoRenderer.Instance.AddTask(item);
                }
            }

            if (VideoRenderer.Instance.IsNeedJoinFiles && !skipSplitFileAdd)
            {
                // The total covers every item in the list, including converted ones, and this
                // becomes the joined entry's duration.
                long duration = _fileForConvertCollection.Sum(x => x.Duration);
                CreateSplitFile(duration);
            }

            // Normalization runs after the mode flag is set, so the trailing item loses its clear
            // button during conversion.
            NormalizeFileList();

            VideoRenderer.Instance.StartConvert();

            Logger.WriteInfo("FilesController.StartConvert()", "Запуск конвертации файлов выполнен");
        }

        internal void StartConvert()
        {
            StartConvert(false);
        }


        private FileForConvert CreateSplitFile(long duration)
        {
            // Subscribers to OnJoined are notified before the list is replaced.
            Instance.Joined();

            // The first item supplies the formats and name for the joined output. It must be a
            // real file with a FileInfo, because its full path is re-added.
            FileForConvert prevConfiguredFile = Instance.FileForConvertCollection[0];

            // Once the finished-adding handler has run for the re-added path, normalization
            // removes the empty padding, which leaves the new entry at index 0.
            Instance.ClearCollection();

            AddFiles(false, new[] {prevConfiguredFile.FileInfo.FullName});

            // The re-added entry takes the previous first file's settings and the summed duration,
            // and is shown as the split item that is already converting.
            FileForConvert item = Instance.FileForConvertCollection[0];
            item.FormatAudio = prevConfiguredFile.FormatAudio;
            item.FormatVideo = prevConfiguredFile.FormatVideo;
            item.NameVideo = prevConfiguredFile.NameVideo;
            item.Duration = duration;
            item.SplitVisibility = System.Windows.Visibility.Visible;

            item.IsConvertProcessStarted = true;
            item.IsConverting = true;

            return item;
        }

        internal void RestartConverted()
        {
            Logger.WriteWarning("FilesController.RestartConverted()", "Выполняется остановка и повторный старт конвертации файлов");
            // Stopping clears flags and progress on unfinished files, so StartConvert then
            // re-queues them with skipSplitFileAdd false.
            ConvertStop();
            StartConvert();
        }

        internal void RemoveFile(FileForConvert file)
        {
            if (file == null) return;

            // Null and unknown items are ignored. Normalization still runs for an unknown item.
            if (_fileForConvertCollection.Contains(file))
                _fileForConvertCollection.Remove(file);

            NormalizeFileList();
        }

        internal void InsertFile(FileForConvert file, FileForConvert beforeItem)
        {
            // Placeholder or missing targets make the file get appended. Otherwise it goes
            // directly before the target, and normalization then rebuilds the padding and trailing
            // item.
            if (beforeItem == null || !beforeItem.IsNotEmpty)
                _fileForConvertCollection.Add(file);
            else
                _fileForConvertCollection.Insert(_fileForConvertCollection.IndexOf(beforeItem), file);

            NormalizeFileList();
        }

        internal void ConvertStop()
        {
            Logger.WriteInfo("FilesController.ConvertStop()", "Выполняется останов конвертации файлов");
            // The mode flag is cleared first so the final normalization restores the clear button.
            _isConvertedMode = false;
            VideoRenderer.Instance.ConvertStop();
            // Unfinished files lose their progress and flags. Converted files keep their result.
            CleanNotConvertedFiles();
            SetNoConversionMode();
            NormalizeFileList();
        }

        private void SetNoConversionMode()
        {
            // Clears the started flag on every filled file, converted or not.
            foreach (FileForConvert file in FileForConvertCollection)
                if (!file.IsEmpty)
                    file.IsConvertProcessStarted = false;
        }

        private void CleanNotConvertedFiles()
        {
            foreach (FileForConvert file in FileForConvertCollection)
                if (!file.IsEmpty && !file.IsConverted)
                {
                    file.IsConverting = false;
                    file.IsConvertProcessStarted = false;
                    file.PercentConverted = 0;
                }
        }

        internal void ConvertPause()
        {
            VideoRenderer.Instance.ConvertPause();
        }

        internal void ConvertContinue()
        {
            VideoRenderer.Instance.ConvertContinue();
        }

        internal void ResetConvert()
        {
            _isConvertedMode = false;
            // Affects only real files. Their converted, converting, started and error state is
            // reset, so the next StartConvert converts them all again.
            foreach (FileForConvert file in _fileForConvertCollection.Where(x => x.IsNotEmpty))
            {
                file.IsConverted = false;
                file.IsConverting = false;
                file.IsConvertProcessStarted = false;
                file.CleanError();
            }

            Refresh();
        }

        private EventHandler _eventJoined;
        public event EventHandler OnJoined
        {
            add { _eventJoined += value; }
            remove { _eventJoined -= value; }
        }

        internal void Joined()
        {
            // The event is raised with null event args, not EventArgs.Empty.
            if (_eventJoined != null)
                _eventJoined(this, null);
        }

        private EventHandler<EventArgs> _eventEndConverted;
        public event EventHandler<EventArgs> EndConverted
        {
            add { _eventEndConverted += value; }
            remove { _eventEndConverted -= value; }
        }

        internal void ConvertCompleted()
        {
            // Subtitles are copied for every item before subscribers hear of completion. Items
            // without a subtitle or result are skipped inside the copy.
            foreach (FileForConvert item in FileForConvertCollection)
            {
                CopySubtitleFileToOutput(item);
            }
            
            if (_eventEndConverted != null)
                _eventEndConverted(this, new ConvertedEventArgs(true));

        }

        internal void OpenResultFolder()
        {
            // Passes the result paths of filled items that have a conversion result, so output
            // from several folders can be shown together.
            ShowSelectedInExplorer.FilesOrFolders(_fileForConvertCollection
                .Where(x => x.IsNotEmpty && x.FileInfoResultConvert != null)
                .Select(x => x.FileInfoResultConvert.FullName));
        }

        internal void RemoveNotConverted()
        {
            // The selection is copied to an array first so that removing items does not change the
            // sequence being enumerated. Empty padding also counts as not converted and is
            // removed, then rebuilt by normalization.
            FileForConvert[] lst = _fileForConvertCollection.Where(x => !x.IsConverted).ToArray();

            foreach (FileForConvert file in lst)
                _fileForConvertCollection.Remove(file);

            NormalizeFileList();
        }

        internal void RefreshAllEnabledVideoName()
        {
            foreach (FileForConvert file in _fileForConvertCollection)
            {
                if (!file.IsEmpty)
                    file.RefreshEnabledChangeVideoName();
            }
        }

        public bool IsConverting
        {
            get
            {

                bool emptyCollection;
                // The result is true only when the list is non-empty, at least one item has
                // started, and at least one filled item is not yet converted. Once every filled
                // file is converted, it returns false even if the started flags remain set.
                if (_fileForConvertCollection != null
                    && _fileForConvertCollection.Count > 0
                    && _fileForConvertCollection.Any(x => x.IsConvertProcessStarted))
                    emptyCollection = !_fileForConvertCollection.Any(x => !x.IsEmpty && !x.IsConverted);
                else
                    emptyCollection = true;


                if (emptyCollection) return false;

                return true;
            }
        }

        /// <summary>
        /// StartConvert sets this to true, while ConvertStop and ResetConvert set it to false.
        /// NormalizeFileList reads it to decide whether to show the clear button.
        /// </summary>
        private bool _isConvertedMode = false;
    }
}
