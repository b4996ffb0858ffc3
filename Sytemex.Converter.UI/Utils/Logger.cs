/*
 * Writes log records (time, TypeLogRecord, source and message) to the console, which AppVM can
 * redirect to a file, and, while Config.ShouldWriteLog is set, to a log file in
 * AppVM.GetFolderForSaveLog(), which Dispose closes. It never reads Config.Instance, because the
 * config loader logs through it.
 */
using System;
using System.Globalization;
using System.IO;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI.Utils
{
    /// <summary>
    /// One shared instance formats each record once, then writes it under a single lock, so console
    /// and file lines from different threads never interleave and appear in the same order in both.
    /// Every static Write method goes through Instance.Write. The file is opened on the first
    /// record written while file logging is on. A record written after Dispose with the flag still
    /// set opens the file again in append mode.
    /// </summary>
    public class Logger : IDisposable
    {
        private const string LOG_FILE_NAME = "Sytemex.Converter.log";

        private static readonly Logger _instance = new Logger();

        private readonly object _lockFlag = new object();
        private StreamWriter _fileWriter;

        public static Logger Instance
        {
            get { return _instance; }
        }

        private Logger()
        {
        }

        public static void WriteInfo(string message)
        {
            Instance.Write(TypeLogRecord.Info, string.Empty, message);
        }

        public static void WriteInfo(string source, string message)
        {
            Instance.Write(TypeLogRecord.Info, source, message);
        }

        /// <summary>
        /// A call with exactly two strings binds to the source-and-message overload instead,
        /// because the non-expanded form wins overload resolution.
        /// </summary>
        public static void WriteInfo(string format, params object[] args)
        {
            Instance.Write(TypeLogRecord.Info, string.Empty, string.Format(format, args));
        }

        public static void WriteInfo(string source, string format, params object[] args)
        {
            Instance.Write(TypeLogRecord.Info, source, string.Format(format, args));
        }

        public static void WriteWarning(string source, string message)
        {
            Instance.Write(TypeLogRecord.Warning, source, message);
        }

        public static void WriteError(string source, string message)
        {
            Instance.Write(TypeLogRecord.Error, source, message);
        }

        public static void WriteError(string source, string message, Exception exception)
        {
            // The exception's ToString output is appended, so the record includes its type,
            // message and stack trace.
            Instance.Write(TypeLogRecord.Error, source, message + " " + exception);
        }

        private void Write(TypeLogRecord type, string source, string message)
        {
            // Invariant culture keeps the record text independent of the thread's culture.
            string record = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}",
                DateTime.Now, type, source, message);

            lock (_lockFlag)
            {
                Console.WriteLine(record);

                // The flag is read for each record, so clearing it stops file output at once, but
                // the file stays open until Dispose.
                if (!Config.ShouldWriteLog)
                    return;

                if (_fileWriter == null)
                {
                    // The log folder path already ends in a backslash. If opening throws, the
                    // exception reaches the caller and _fileWriter stays null, so the next record
                    // tries again. AutoFlush puts each line on disk even if Dispose never runs.
                    _fileWriter = new StreamWriter(AppVM.GetFolderForSaveLog() + LOG_FILE_NAME, true);
                    _fileWriter.AutoFlush = true;
                }
                _fileWriter.WriteLine(record);
            }
        }

        public void Dispose()
        {
            lock (_lockFlag)
            {
                if (_fileWriter != null)
                {
                    _fileWriter.Close();
                    _fileWriter = null;
                }
            }
        }
    }
}
