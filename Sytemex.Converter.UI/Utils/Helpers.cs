/*
 * Small shared routines: duration text and units (microseconds, AV_TIME_BASE), the sample rates the
 * encoders accept, the supported input extensions behind the open dialog's filters and the drop
 * check, the paths of a drag and drop, and a file's shell icon.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Sytemex.Converter.UI.Utils
{
    public static class Helpers
    {
        private const long AV_TIME_BASE = 1000000;

        private static readonly int[] _sampleRates = { 8000, 11025, 16000, 22050, 24000, 32000, 44100, 48000 };

        private static readonly string[] _audioExtensions =
            { ".mp3", ".wav", ".wma", ".flac", ".ogg", ".aac", ".m4a", ".amr", ".ac3" };

        /// <summary>
        /// Every supported input: the video files and, after them, the audio files.
        /// </summary>
        private static readonly string[] _supportedExtensions = new[]
            {
                ".avi", ".mp4", ".m4v", ".mkv", ".wmv", ".asf", ".mov", ".flv", ".mpg", ".mpeg",
                ".vob", ".3gp", ".webm", ".ts", ".mts", ".m2ts", ".rm", ".ogv", ".dv"
            }.Concat(_audioExtensions).ToArray();

        /// <summary>
        /// Microseconds as hours, minutes and seconds: 3725000000 gives "01:02:05".
        /// </summary>
        public static string DurationToStr(long duration)
        {
            long seconds = duration / AV_TIME_BASE;
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        public static long TimeSpanToLongDuration(TimeSpan time)
        {
            return time.Ticks / (TimeSpan.TicksPerSecond / AV_TIME_BASE);
        }

        /// <summary>
        /// The accepted rate nearest to sampleRate, the lower one on a tie: 44000 gives 44100.
        /// </summary>
        public static int GetCorrectSampleRate(int sampleRate)
        {
            return _sampleRates.OrderBy(rate => Math.Abs(rate - sampleRate)).First();
        }

        public static string GetVideoFilesFormatsFilter()
        {
            return GetFilter("Video files", _supportedExtensions);
        }

        public static string GetAudioFilesFormatsFilter()
        {
            return GetFilter("Audio files", _audioExtensions);
        }

        private static string GetFilter(string name, string[] extensions)
        {
            string masks = string.Join(";", extensions.Select(ext => "*" + ext));
            return name + " (" + masks + ")|" + masks;
        }

        /// <summary>
        /// Keeps the dropped paths whose extension is a supported input, in their order.
        /// </summary>
        public static string[] BuildFileListFromDrop(string[] fileNames)
        {
            return fileNames
                .Where(name => _supportedExtensions.Contains(Path.GetExtension(name), StringComparer.OrdinalIgnoreCase))
                .ToArray();
        }

        public static string[] GetMultipleFilenameByDragEvent(DragEventArgs e)
        {
            return e.Data.GetData(DataFormats.FileDrop) as string[] ?? new string[0];
        }

        public static string GetSingleFilenameByDragEvent(DragEventArgs e)
        {
            return GetMultipleFilenameByDragEvent(e).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// The shell icon of the file, or null when there is no such file.
        /// </summary>
        public static BitmapImage CreateFileImage(string file)
        {
            if (!File.Exists(file))
                return null;

            using (Icon icon = Icon.ExtractAssociatedIcon(file))
            using (Bitmap bitmap = icon.ToBitmap())
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;

                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                return image;
            }
        }
    }
}
