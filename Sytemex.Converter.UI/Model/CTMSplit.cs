/*
 * Joins several files in two passes. The first pass converts each listed file into a numbered .mpg
 * piece in a JoinFiles folder, using one shared frame size. When all pieces exist, they are
 * concatenated byte for byte into split.mpg, which replaces the list as a single entry. The second
 * pass converts that entry through an item manager from GetTaskManager(true), with progress from
 * 50 to 100. _isConvertingFirstPass and _filesConverted decide which path every override takes,
 * and Reset returns to the first pass and empties the folder.
 */
using System.IO;
using System.Windows;
using System.Windows.Media.Effects;
using CAVEditLib;
using Sytemex.Converter.UI.Utils;
using System;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMSplit : CTMDefault
    {
        private bool _isConvertingFirstPass = true;

        private ConversionTaskManager _itemTaskManager;

        private int _filesConverted;

        /// <summary>
        /// The first entry's percent at the end of the last finished piece; the next piece's
        /// progress is added on top of it.
        /// </summary>
        private double _savedPercent;

        internal override void SetFileForConvert(FileForConvert file)
        {
            _file = file;

            // The join folder is emptied only before the first piece of a new join, since
            // MergeVideoFiles merges every file it finds there.
            if (_isConvertingFirstPass && _filesConverted == 0)
                ClearDirForJoin();
            
            // A new item manager is created for every file set; it handles the second-pass
            // conversion of the merged entry.
            _itemTaskManager = GetTaskManager(true);

            _itemTaskManager.SetFileForConvert(file);
            
            if (_oldFile != file)
                _oldFile = file;
        }

        internal override bool IsConversionComplete
        {
            get
            {
                // In the first pass each piece counts as done after one run; afterwards the item
                // manager decides.
                return _isConvertingFirstPass || _itemTaskManager.IsConversionComplete;
            }
        }

        internal override void OnCompleted()
        {
            _filesConverted++;

            if (_isConvertingFirstPass)
            {
                _savedPercent = FilesController.Instance.FileForConvertCollection[0].PercentConverted;
            }
            else
                _itemTaskManager.OnCompleted();
        }


        internal override void OnCompletedError(string error)
        {
            // An error on any piece stops the whole join: the file is marked, the renderer's files
            // are restored and conversion is stopped.
            if (_isConvertingFirstPass)
            {
                _file.SetError(error);
                VideoRenderer.Instance.RestoreFiles();
                FilesController.Instance.ConvertStop();
            }
            else
            {
                // In the second pass the item manager handles the error, then the join state and
                // folder are reset.
                _itemTaskManager.OnCompletedError(error);
                ResetState();
            }
        }

        internal override void SetOutputOptions(ICAVConverter converter, OutputVideoOptions options)
        {
            // This resolves to CTMDefault's version. Its _isFirstPass stays true here because this
            // class overrides both methods that change it, so the base parameters come back
            // unchanged.
            var parameters = CreateConversionParameters(_file, converter.AVPrope.FirstVideoStreamInfo);

            // The first file stores its recommended frame size in the static
            // VideoRenderer.RecommendedFrameSize. Every later file, in either pass, is forced to
            // that size.
            if (VideoRenderer.RecommendedFrameSize == null)
                VideoRenderer.RecommendedFrameSize = parameters.FrameSizeRecommended;
            else
                parameters.FrameSizeRecommended = VideoRenderer.RecommendedFrameSize;

            parameters.FrameSize = ScalingModule.Scale(parameters.FrameSizeRecommended.Width,
                                                       parameters.FrameSizeRecommended.Height,
                                                       parameters.FrameSize.Width,
                                                       parameters.FrameSize.Height);
            // In the second pass the parameters built above serve only the frame-size bookkeeping;
            // the item manager sets the converter's options itself.
            if (!_isConvertingFirstPass)
                _itemTaskManager.SetOutputOptions(converter, options);
            else
            {
                // Each piece goes into the join folder as file_NNNNN.mpg, numbered by
                // _filesConverted, with MP3 audio, an empty video encoder and automatic bitrates.
                parameters.IsCustom = true;
                parameters.IsUseMp4Extension = false;
                parameters.OutputFolder = GetDirForJoin();
                parameters.SimpleFileName = GetSimpleFileName(_filesConverted);
                parameters.OutputFileType = ".dvd";
                parameters.AudioEncoder = "MP3";
                parameters.VideoEncoder = String.Empty;
                parameters.AudioBitrate = OutputFileParameters.AUDIO_BITRATE_AUTO;
                parameters.VideoBitrate = OutputFileParameters.VIDEO_BITRATE_AUTO;

                options.SetOutputOptions(parameters);
            }

            // Runs in both passes after the options are applied, and fills a missing (0 or -1)
            // sample rate from the first audio stream.
            AdjustSampleRate(converter.OutputOptions, converter.AVPrope.FirstAudioStreamInfo);
        }

        /// <summary>
        /// In the first pass it returns false after replacing the list with the merged entry, or
        /// true when no pieces were found. In the second pass it returns true after cleanup.
        /// </summary>
        internal override bool OnAllCompleted()
        {
            if (_isConvertingFirstPass)
            {
                _isConvertingFirstPass = false;
                // The counter restarts so that it counts second-pass runs.
                _filesConverted = 0;

                FileInfo file = CopyAllFilesIntoOne();
                if (file != null)
                {
                    MergeVideoFiles(file);

                    ClearAllFileButSplitFile(file);

                    FileForConvert concatFile = CreateSplitFile(file);

                    VideoRenderer.Instance.ClearTask();

                    return false;
                }

                // An empty join folder means no piece was produced, so the first entry gets the
                // error.
                FilesController.Instance.FileForConvertCollection[0].SetError("Couldn't convert to selected format");
                FilesController.Instance.FileForConvertCollection[0].SplitVisibility = Visibility.Hidden;

                return true;
            }
            else
            {
                _file.SplitVisibility = Visibility.Hidden;
                // The entry now points at the second-pass result; the merged split.mpg is then
                // removed by ClearDirForJoin.
                _file.FileInfo = _file.FileInfoResultConvert;

                ResetState();

                ClearDirForJoin();

                return true;
            }
        }

        internal override void ResetState()
        {
            Reset();
        }

        private void Reset()
        {
            _file = null;

            _savedPercent = 0;

            _isConvertingFirstPass = true;

            _filesConverted = 0;

            _itemTaskManager = null;

            ClearDirForJoin();
        }

        protected override void SetConvertedPercent(ICProgressInfo progressInfo)
        {
            FileForConvert item = _isConvertingFirstPass ? FilesController.Instance.FileForConvertCollection[0] : _file;

            // In the first pass, every piece's progress is measured against the first entry's
            // Duration and added to _savedPercent. Example: saved 20 and a piece at 30% gives 35.
            // In the second pass, half-way gives 50 + 50 / 2 = 75.
            double trackPercent = ((double)progressInfo.CurrentDuration / (double)item.Duration) * 100;

            if (_isConvertingFirstPass)
                item.PercentConverted = _savedPercent + trackPercent / 2;
            else
                item.PercentConverted = 50 + trackPercent / 2;
        }

        private void AdjustSampleRate(COutputOptions options, CAudioStreamInfo audioInfo)
        {
            if(options.AudioSampleRate == 0 || options.AudioSampleRate == -1)
            {
                options.AudioSampleRate = Helpers.GetCorrectSampleRate(audioInfo.SampleRate);
            }
        }

        /// <summary>
        /// Deletes every file in the join folder, logging and skipping any that fail. Subfolders
        /// are left alone.
        /// </summary>
        internal void ClearDirForJoin()
        {
            string joinedDir = GetDirForJoin();

            DirectoryInfo outDirInfo = new DirectoryInfo(joinedDir);

            FileInfo[] files = outDirInfo.GetFiles();

            foreach (FileInfo file in files)
            {
                try
                {
                    File.Delete(file.FullName);
                }
                catch (Exception ex)
                {
                    Logger.WriteError("ClearAllFileButSplitFile()", "невозможно удалить файл '" + file.FullName + "'", ex);
                }
            }
        }

        /// <summary>
        /// Uses JoinFiles under the local application data folder and creates it if missing.
        /// </summary>
        private static string GetDirForJoin()
        {
            try
            {
                DirectoryInfo info = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"JoinFiles"));

                if (!info.Exists)
                    info.Create();

                return info.FullName;
            }
            catch (Exception ex)
            {
                Logger.WriteError("VideoRender.GetDirForJoin()", "Error: ", ex);
                // A folder of the join's own, since ClearDirForJoin deletes every file in it.
                return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), @"JoinFiles")).FullName;
            }
        }

        /// <summary>
        /// Example: 3 gives file_00003.mpg. The five-digit padding keeps name order equal to number
        /// order up to 99999.
        /// </summary>
        private static string GetSimpleFileName(int fileNumber)
        {
            return string.Format("file_{0:D5}.mpg", fileNumber);
        }

        /// <summary>
        /// Saves the first entry before clearing the list so its format, name and duration can be
        /// copied onto the entry AddFiles creates for split.mpg.
        /// </summary>
        private FileForConvert CreateSplitFile(FileInfo file)
        {
            FilesController.Instance.Joined();

            FileForConvert tempFile = FilesController.Instance.FileForConvertCollection[0];

            FilesController.Instance.ClearCollection();

            FilesController.AddFiles(true, new[] { file.FullName });

            FileForConvert newFile = FilesController.Instance.FileForConvertCollection[0];

            //Фикс отображения формата и кодека аудио видео файла после сращения в окне Group Join.
            newFile.FormatAudio = tempFile.FormatAudio;

            newFile.FormatVideo = tempFile.FormatVideo;

            newFile.NameVideo = tempFile.NameVideo;

            newFile.Duration = tempFile.Duration;

            newFile.SplitVisibility = Visibility.Visible;

            // Starts at 50 because the first pass counted as the first half.
            newFile.PercentConverted = 50;

            return newFile;
        }

        /// <summary>
        /// Returns split.mpg in the join folder without writing it, or null when the folder holds
        /// no files. An older split.mpg is deleted first, and the file list is only logged.
        /// </summary>
        private FileInfo CopyAllFilesIntoOne()
        {
            string filename = GetDirForJoin();

            Logger.WriteInfo("CopyAllFilesIntoOne", "Папка для склеивания файлов: {0}", filename);

            DirectoryInfo dir = new DirectoryInfo(filename);

            FileInfo[] splitfiles = dir.GetFiles();

            string file_list = "";

            foreach (FileInfo fileinfo in splitfiles)
                file_list += fileinfo.FullName + Environment.NewLine;

            Logger.WriteInfo("CopyAllFilesIntoOne", "Файлы в папке для склеивания: {0}", Environment.NewLine + file_list);

            if (splitfiles == null || splitfiles.Length == 0)
                return null;

            FileInfo jointedFileInfo = new FileInfo(filename + "\\split.mpg");
            
            if (jointedFileInfo.Exists)
                File.Delete(jointedFileInfo.FullName);

            Logger.WriteInfo("CopyAllFilesIntoOne", "Файл склеивания {0}, Существует ? {1}", jointedFileInfo.FullName, jointedFileInfo.Exists);

            return jointedFileInfo;
        }

        /// <summary>
        /// Creates or truncates split.mpg and appends the bytes of every other file in its folder,
        /// in the order GetFiles returns them.
        /// </summary>
        private static void MergeVideoFiles(FileInfo splitFile)
        {
            if (splitFile == null)
            {
                Logger.WriteError("MergeVideoFiles", "Объект файла склеивания нулевой.");
                return;
            }

            DirectoryInfo split_dir = splitFile.Directory;

            FileInfo[] mpeg_files = split_dir.GetFiles();

            using (FileStream output = File.Create(splitFile.FullName))
            {
                foreach (FileInfo mpeg_file in mpeg_files)
                {
                    // split.mpg itself is skipped because it is the stream being written.
                    if (mpeg_file.FullName != splitFile.FullName)
                    {
                        using (FileStream input = File.OpenRead(mpeg_file.FullName))
                            input.CopyTo(output);
                    }
                }
            }
        }

        /// <summary>
        /// Leaves only split.mpg in the folder; a file that cannot be deleted is logged and
        /// skipped.
        /// </summary>
        private static void ClearAllFileButSplitFile(FileInfo splitFile)
        {
            if (splitFile == null)
                return;

            DirectoryInfo split_dir = splitFile.Directory;

            foreach (FileInfo file in split_dir.GetFiles())
            {
                if (file.FullName != splitFile.FullName)
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteError("ClearAllFileButSplitFile()", "невозможно удалить файл '" + file.FullName + "'", ex);
                    }
                }
            }
        }
    }
}
