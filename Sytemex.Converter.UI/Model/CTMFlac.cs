/*
 * Converts a FLAC-tagged input and, when a cue sheet exists, splits it into tracks. The first run
 * converts the whole file. Each later run cuts one track from the input by its cue start time and
 * writes it as a numbered file in a folder named after the input, and the whole-file output is
 * deleted after the last track. The cue comes from the CUESHEET tag or a same-named .cue file;
 * with neither, NoCue is set and the single run is final. Splitting, _trackNumber and the track
 * lists carry state between runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CAVEditLib;
using CueSharp;
using Luminescence.Xiph;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMFlac : CTMAudioDefault
    {
        /// <summary>
        /// Index of the track the next run will cut. SetOutputOptions raises it after tuning, so
        /// during a run it is that track's index plus one.
        /// </summary>
        private int _trackNumber;

        /// <summary>
        /// These two lists are filled once by TracksInfoFromCue, with one entry per cue track;
        /// start times are in microseconds.
        /// </summary>
        private List<long> _trackStartTimes = new List<long>();
        private List<string> _trackNames = new List<string>();

        private readonly string _cueSheetTagName = "CUESHEET";

        private readonly string _cueExtension = "cue";

        /// <summary>
        /// Cleared after the cue is parsed, so the track lists are filled only once per instance.
        /// </summary>
        private bool _shouldReadTracks = true;

        public CTMFlac()
        {
            Splitting = false;

            NoCue = false;
        }

        public string ConvertedFileName
        {
            get;
            set;
        }

        public bool Splitting
        {
            get;
            set;
        }

        protected bool NoCue
        {
            get;
            set;
        }

        /// <summary>
        /// With a cue, the whole-file run is halved to fill 0–50, and splitting runs map into
        /// 50–100. Without a cue, the base percent is used as is.
        /// </summary>
        protected override void SetConvertedPercent(CAVEditLib.ICProgressInfo progressInfo)
        {
            base.SetConvertedPercent(progressInfo);

            if (!Splitting && !NoCue)
            {
                _file.PercentConverted /= 2;
            }

            if (Splitting)
            {
                _file.PercentConverted = SplittingPercentConverted();
            }
        }

        internal override void SetOutputOptions(ICAVConverter converter, OutputVideoOptions options)
        {
            // Checked on every run. When true, the base output setup is also applied and this run
            // becomes the only one.
            if (NoCueWithInputFile(converter))
            {
                base.SetOutputOptions(converter, options);
                NoCue = true;
            }

            options.SetOutputAudioOptions(false, VideoRenderer.Instance.OutputDirectory, _file.NameVideo,
                DeviceManager.Instance.SelectedDeviceItem.Name, DeviceManager.Instance.SelectedDeviceItem.AudioExtension);

            // Only the whole-file run records its output path, which is deleted once every track
            // is done.
            if (!Splitting)
                ConvertedFileName = converter.OutputOptions.FileName;

            if (Splitting && _shouldReadTracks)
                TracksInfoFromCue(converter);

            // Splitting runs replace the file name set above with the track's own path, and also
            // set the input start and length.
            if (Splitting)
            {
                TuneConverterForNextPart(converter);

                NextTrack();
            }
        }

        internal override void OnCompleted()
        {
            // Each completion turns Splitting on and clears _isConversionComplete. The whole file
            // is deleted and base.OnCompleted is called only when ConversionComplete holds.
            Splitting = true;

            _isConversionComplete = false;

            if (ConversionComplete())
            {
                DeleteFullConvertedFileIfWasSplitting();

                base.OnCompleted();
            }
        }

        private void DeleteFullConvertedFileIfWasSplitting()
        {
            if (!NoCue)
                File.Delete(ConvertedFileName);
        }

        /// <summary>
        /// Example: with three tracks, after the third track's run _trackNumber and Count are both
        /// 3, so it is done. With Count 0 it is never done unless NoCue is set.
        /// </summary>
        private bool ConversionComplete()
        {
            bool isLastPart = _trackNumber == _trackStartTimes.Count;

            bool isConvertedPartGreaterThanZero = _trackNumber != 0 && _trackStartTimes.Count != 0;

            return (isLastPart && isConvertedPartGreaterThanZero) || NoCue;
        }

        /// <summary>
        /// Example: with four tracks and the second track half done, _trackNumber is 2, giving 50 +
        /// (50 + 100) / 4 / 2 = 68.75.
        /// </summary>
        private double SplittingPercentConverted()
        {
            return 50 + (_file.PercentConverted + (_trackNumber - 1) * 100) / _trackStartTimes.Count() / 2;
        }

        /// <summary>
        /// True only when the file has no CUESHEET tag and no same-named .cue file exists.
        /// </summary>
        private bool NoCueWithInputFile(ICAVConverter converter)
        {
            var tagger = new FlacTagger(converter.AVPrope.FileName);

            var cueFromExternalFile = tagger[_cueSheetTagName] == null;

            var noCue = !File.Exists(Path.ChangeExtension(converter.AVPrope.FileName, _cueExtension));

            return cueFromExternalFile && noCue;
        }

        private void NextTrack()
        {
            _trackNumber++;
        }

        private void TuneConverterForNextPart(ICAVConverter converter)
        {
            // The last track runs from its start to the file's end, and any other track runs up to
            // the next track's start. When _trackNumber already equals Count, neither branch sets
            // times.
            if (LastTrack())
            {
                converter.InputOptions.TimeStart = _trackStartTimes[_trackNumber];

                converter.OutputOptions.TimeLength = _file.Duration - _trackStartTimes[_trackNumber];
            }
            else if (NotLastTrack())
            {
                converter.InputOptions.TimeStart = _trackStartTimes[_trackNumber];

                converter.OutputOptions.TimeLength = _trackStartTimes[_trackNumber + 1] - _trackStartTimes[_trackNumber];
            }

            string directory = Path.Combine(VideoRenderer.Instance.OutputDirectory, Path.GetFileNameWithoutExtension(_file.FileInfo.Name));

            // Directory.CreateDirectory does nothing when the folder already exists.
            if (!File.Exists(directory))
                Directory.CreateDirectory(directory);

            string extension = DeviceManager.Instance.SelectedDeviceItem.FileExtension;

            // Example: index 2 titled "A/B" gives "3 A_B" followed by the device item's
            // FileExtension.
            string fileName = (_trackNumber + 1) + " " + ToFileNamePart(_trackNames[_trackNumber]) + extension;

            converter.OutputOptions.FileName = Path.Combine(directory, fileName);
        }

        /// <summary>
        /// Replaces each character that is invalid in file names with an underscore. A null or
        /// empty title is returned unchanged.
        /// </summary>
        private static string ToFileNamePart(string title)
        {
            if (string.IsNullOrEmpty(title))
                return title;

            char[] invalidChars = Path.GetInvalidFileNameChars();

            return new string(title.Select(c => invalidChars.Contains(c) ? '_' : c).ToArray());
        }

        private bool NotLastTrack()
        {
            return !(_trackNumber == _trackStartTimes.Count);
        }

        private bool LastTrack()
        {
            return _trackNumber == _trackStartTimes.Count - 1;
        }

        private void TracksInfoFromCue(ICAVConverter converter)
        {
            var tagger = new FlacTagger(converter.AVPrope.FileName);

            CueSheet sheet = null;

            if (tagger[_cueSheetTagName] != null)
            {
                // The tag's values are concatenated into one string, which CueSheet splits on CR
                // and LF characters.
                sheet = new CueSheet(
                    tagger[_cueSheetTagName].Aggregate(
                        (x, y) => x + y), "\r\n".ToCharArray());
            }
            else
            {
                sheet = new CueSheet(Path.ChangeExtension(converter.AVPrope.FileName, _cueExtension));
            }

            for (int i = 0; i < sheet.Tracks.Count(); i++)
            {
                // The title is added before the start time is read. If index 1 is missing and
                // index 0 is used instead, names and start times still stay one per track.
                try
                {
                    _trackNames.Add(sheet[i].Title);

                    _trackStartTimes.Add(ToMicroseconds(TrackWithIndexStartTime(sheet, i, 1)));
                }
                catch (IndexOutOfRangeException)
                {
                    _trackStartTimes.Add(ToMicroseconds(TrackWithIndexStartTime(sheet, i, 0)));
                }
            }

            _shouldReadTracks = false;
        }

        /// <summary>
        /// Uses only the index's minutes and seconds, so starts are whole seconds. Example: 03:25
        /// gives 205.
        /// </summary>
        private static long TrackWithIndexStartTime(CueSheet sheet, int i, int index)
        {
            int minutes = sheet[i][index].Minutes;

            int seconds = sheet[i][index].Seconds;

            return minutes * 60 + seconds;
        }

        /// <summary>
        /// Example: 205 seconds become 205000000.
        /// </summary>
        private static long ToMicroseconds(long seconds)
        {
            return 1000000L * seconds;
        }
    }
}
