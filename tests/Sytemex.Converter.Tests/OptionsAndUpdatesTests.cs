/*
 * Checks options storage, language lookup, join-folder handling, and the update check and download
 * of WebManager, with Config pointed at a home folder of its own. The constructor points HOME at a
 * new temp folder, clears XDG_DATA_HOME and reloads Config. Dispose restores both variables,
 * reloads Config again and deletes the folder. xUnit builds a new instance for each test, so each
 * test begins with nothing stored. The update test starts a local HTTP server from the
 * stubs/UpdateServer script on a free port and points Config.Instance.UpdateUrl at it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.ViewModel;
using Xunit;

namespace Sytemex.Converter.Tests
{
    // One class, so that its tests run one at a time: each points HOME (and so Config's file and
    // the join folder) at a temporary folder and restores it after.
    public class OptionsAndUpdatesTests : IDisposable
    {
        private readonly string _savedHome = Environment.GetEnvironmentVariable("HOME");
        private readonly string _savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string _home = Path.Combine(Path.GetTempPath(), "OptionsAndUpdatesTests-" + Guid.NewGuid().ToString("N"));

        public OptionsAndUpdatesTests()
        {
            // LocalApplicationData is $HOME/.local/share, and GetFolderPath gives "" while it is missing.
            Directory.CreateDirectory(Path.Combine(_home, ".local", "share"));
            Environment.SetEnvironmentVariable("HOME", _home);
            // Clearing it makes .NET on Linux derive LocalApplicationData from HOME and not from
            // the runner's own setting.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            // Config.Instance then reads its file from the new home and does not keep what an
            // earlier test loaded.
            Config.Reload();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", _savedHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _savedDataHome);
            // Reloading after the restore means no Config loaded from the temp home outlives the
            // test. The folder is deleted last.
            Config.Reload();
            Directory.Delete(_home, true);
        }

        [Fact]
        public void ChosenLanguageIsStoredAndReadAgain()
        {
            var vm = new OptionsFormVM();
            // Read first, as the view does: nothing stored yet gives the default language.
            Assert.Equal("en", vm.SelectedLanguage.ISOCode);
            vm.SelectedLanguage = Languages.GetLanguage("ru");
            vm.Save();

            // Reload drops the Config held in memory, so the check reads what Save wrote to the
            // file.
            Config.Reload();
            Assert.Equal("ru", Config.Instance.ActiveLanguage);
        }

        [Theory]
        [InlineData("ru", "ru")]
        [InlineData("de", "en")]
        public void GetLanguageGivesEnglishForUnknownCode(string isoCode, string expected)
        {
            Assert.Equal(expected, Languages.GetLanguage(isoCode).ISOCode);
        }

        [Fact]
        public void LanguagesEqualByTheirOwnNameAndHashAlike()
        {
            LanguageTemplate russian = Languages.GetLanguage("ru");

            Assert.Equal("Russian", russian.Name);
            Assert.Equal("Русский", russian.NativeName);
            // The new template equals the one GetLanguage returns and hashes alike, so the set
            // keeps one entry.
            Assert.Single(new HashSet<LanguageTemplate> { russian, new LanguageTemplate("Russian", "Русский", "ru", "ru-RU") });
        }

        [Fact]
        public void JoinFolderThatCannotBeMadeLeavesTheCurrentFolderAlone()
        {
            // A file where the join folder belongs makes its creation fail.
            File.WriteAllText(Path.Combine(_home, ".local", "share", "JoinFiles"), "");
            string work = Directory.CreateDirectory(Path.Combine(_home, "work")).FullName;
            File.WriteAllText(Path.Combine(work, "keep.txt"), "");
            string saved = Environment.CurrentDirectory;
            Environment.CurrentDirectory = work;
            try
            {
                new CTMSplit().ClearDirForJoin();
            }
            finally
            {
                // CurrentDirectory applies to the whole process, so it is restored even when
                // ClearDirForJoin throws. The test passes only if keep.txt in the working folder
                // survives.
                Environment.CurrentDirectory = saved;
            }

            Assert.True(File.Exists(Path.Combine(work, "keep.txt")));
        }

        [Fact]
        public void UpdateCheckAndDownloadAgainstStandInServer()
        {
            string stubs = UpdateServerFolder();
            string[] answer = File.ReadAllLines(Path.Combine(stubs, "www", "version.txt"));
            Version served = Version.Parse(answer[0]);
            int port = FreePort();
            var info = new ProcessStartInfo("sh") { UseShellExecute = false, RedirectStandardError = true };
            info.ArgumentList.Add(Path.Combine(stubs, "run.sh"));
            info.ArgumentList.Add(port.ToString());
            using Process server = Process.Start(info);
            // Standard error is redirected and read in the background, so the server's error
            // output is drained and cannot fill the pipe.
            server.BeginErrorReadLine();
            try
            {
                WaitUntilAnswers("http://127.0.0.1:" + port + "/version.txt");
                Config.Instance.UpdateUrl = "http://127.0.0.1:" + port + "/";

                // The stand-in answers a newer version than this build, as AppVM passes it.
                var old = new WebManager("en-US", typeof(AppVM).Assembly.GetName().Version, DateTime.MinValue);
                // DateTime.MinValue as the last check date keeps the check from being skipped as
                // recent. In the test below, DateTime.Now makes CheckUpdates(false) skip it.
                Assert.Equal(UpdateCheckStatus.YourVersionIsOld, old.CheckUpdates(false));
                Assert.Equal(served, old.NewExeVersion);
                var same = new WebManager("en-US", served, DateTime.MinValue);
                Assert.Equal(UpdateCheckStatus.YourVersionIsAlright, same.CheckUpdates(false));
                // The check saves its time to Config's file: after a reload, LastCheckDateAndTime
                // lies within the last minute.
                Config.Reload();
                Assert.True(Config.Instance.LastCheckDateAndTime > DateTime.Now.AddMinutes(-1));

                Assert.True(old.DownloadNewVersion());
                Assert.Equal(File.ReadAllBytes(Path.Combine(stubs, "www", answer[1])), File.ReadAllBytes(old.DownloadLocation));
                File.Delete(old.DownloadLocation);
            }
            finally
            {
                // Kill(true) ends the whole process tree started by sh, not only the shell.
                server.Kill(true);
                server.WaitForExit();
            }
        }

        [Fact]
        public void RecentCheckIsSkippedAndForcedCheckFailsWhenNothingListens()
        {
            Config.Instance.UpdateUrl = "http://127.0.0.1:" + FreePort() + "/";
            var web = new WebManager("en-US", new Version(1, 0), DateTime.Now);

            // With DateTime.Now as the last check, false skips the request and reports
            // YourVersionIsAlright even though nothing listens. Passing true tries the port and
            // gives Except, with the error kept in LastException.
            Assert.Equal(UpdateCheckStatus.YourVersionIsAlright, web.CheckUpdates(false));
            Assert.Equal(UpdateCheckStatus.Except, web.CheckUpdates(true));
            Assert.NotNull(web.LastException);
        }

        /// <summary>
        /// Searches each parent of the test's output folder, then each parent of the source file's
        /// folder, which CallerFilePath fills in at compile time. The first folder holding
        /// stubs/UpdateServer/run.sh wins.
        /// </summary>
        private static string UpdateServerFolder([CallerFilePath] string testFile = "")
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(testFile) })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    if (File.Exists(Path.Combine(dir.FullName, "stubs", "UpdateServer", "run.sh")))
                        return Path.Combine(dir.FullName, "stubs", "UpdateServer");
            throw new DirectoryNotFoundException("stubs/UpdateServer");
        }

        private static int FreePort()
        {
            // Port 0 makes the OS pick a free loopback port. The listener is stopped at once so
            // that the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void WaitUntilAnswers(string url)
        {
            using var http = new HttpClient();
            // The exception filter catches failures only while i is below 100, so the 101st failed
            // try throws. A server that never starts then fails the test after about 10 s instead
            // of hanging.
            for (int i = 0; ; i++)
            {
                try
                {
                    http.GetStringAsync(url).Wait();
                    return;
                }
                catch (AggregateException) when (i < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
