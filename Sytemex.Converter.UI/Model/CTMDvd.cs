/*
 * Converts to a DVD target. On completion it runs the bundled dvdauthor tool twice to turn the
 * converted file into a DVD folder. The first run (-t) adds the file as a title in a new folder,
 * and the second (-T) writes that folder's table of contents. The converted file is then deleted
 * and the file record points at the folder. If dvdauthor.exe is absent, the converted file is left
 * unchanged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMDvd : ConversionTaskManager
    {
        /// <summary>
        /// The tool folder lies under the application's base directory and also serves as the
        /// working directory for each run.
        /// </summary>
        private static readonly string _dvdauthorLocation =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"dvdauthor");
        
        private static readonly string _dvdauthorExe =
            Path.Combine(_dvdauthorLocation, @"dvdauthor.exe");

        internal override void OnCompleted()
        {
            // The folder is built before base.OnCompleted, so the base sees the folder in
            // FileInfoResultConvert, not the deleted file.
            CreateFolderStructure();

            base.OnCompleted();
        }

        protected override OutputFileParameters CreateConversionParameters(FileForConvert file, CAVEditLib.CVideoStreamInfo videoStream)
        {
            OutputFileParameters parameters = base.CreateConversionParameters(file, videoStream);

            parameters.TargetType = CAVEditLib.COptionTargetType.cttDVD;

            return parameters;
        }

        private void CreateFolderStructure()
        {
            // Without the executable, the method returns before anything is run or deleted.
            if (!File.Exists(_dvdauthorExe)) return;

            string parameters = "-t -o \"{0}\" -f \"{1}\"";

            string folder = GetDvdFolderName();

            parameters = string.Format(parameters, folder, _file.FileInfoResultConvert.FullName);

            var process = CreateDvdAuthorProcess(parameters);

            StartWaitUntilProcessFinishes(process);
            process.Dispose();

            // This run must follow the first one: it writes the table of contents for the title
            // the first run put into the same folder.
            parameters = string.Format("-T -o \"{0}\"", folder);

            process = CreateDvdAuthorProcess(parameters);

            StartWaitUntilProcessFinishes(process);
            process.Dispose();

            FileInfo dvdVideo = _file.FileInfoResultConvert;

            // The intermediate file is deleted only after both runs have returned.
            dvdVideo.Delete();

            _file.FileInfoResultConvert = new FileInfo(folder);
        }

        /// <summary>
        /// Starts the process on a worker thread that logs every stdout line until the stream ends,
        /// while the calling thread spins on hasFinished. The call therefore blocks until dvdauthor
        /// closes its output.
        /// </summary>
        private void StartWaitUntilProcessFinishes(Process process)
        {
            bool hasFinished = false;

            var thread = new Thread(() =>
                                        {
                                            process.Start();

                                            Logger.WriteInfo("Finishing dvd folder structure creation...");

                                            while (!process.StandardOutput.EndOfStream)
                                            {
                                                Logger.WriteInfo(process.StandardOutput.ReadLine());
                                            }

                                            hasFinished = true;
                                        });

            thread.Start();

            // Volatile.Read makes each loop pass re-read the flag the worker thread sets.
            while (!Volatile.Read(ref hasFinished))
            {
            }
        }

        /// <summary>
        /// UseShellExecute must be false for RedirectStandardOutput to work. The tool runs without
        /// a window.
        /// </summary>
        private Process CreateDvdAuthorProcess(string parameters)
        {
            var startInfo = new ProcessStartInfo(_dvdauthorExe, parameters)
                                {
                                    CreateNoWindow = true,
                                    UseShellExecute = false,
                                    WorkingDirectory = _dvdauthorLocation,
                                    RedirectStandardOutput = true
                                };

            return new Process { StartInfo = startInfo };
        }

        /// <summary>
        /// Picks a free folder next to the converted file. The name is DVD_ plus the video name
        /// without extension, with spaces replaced by underscores, and a counter suffix is added if
        /// needed. Example: "My Clip.mp4" gives DVD_My_Clip, then DVD_My_Clip_1, then DVD_My_Clip_2
        /// when those folders exist.
        /// </summary>
        private string GetDvdFolderName()
        {
            string folder = _file.FileInfoResultConvert.DirectoryName;

            bool isFree = false;

            string name = "DVD_" + Path.GetFileNameWithoutExtension(_file.NameVideo);

            name = name.Replace(' ', '_');

            string baseName = name;

            int i = 1;

            while (!isFree)
            {
                if (Directory.Exists(Path.Combine(folder, name)))
                {
                    name = baseName + "_" + i;
                    i++;
                }
                else
                    isFree = true;
            }

            return Path.Combine(folder, name);
        }
    }
}
