/*
 * Web tasks of the program: opens the home page, asks the update address (Config.UpdateUrl) for the
 * newest version and downloads its installer into the temp folder.
 * The update address answers VERSION_FILE_NAME, a small text: first line the newest version (for
 * example 2.0.0.0), second line the installer's file name relative to the update address (for
 * example setup.cmd).
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Sytemex.Converter.UI.Properties;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    public class WebManager : IWebManager
    {
        private const string VERSION_FILE_NAME = "version.txt";
        // A check that is not forced is skipped while the last one is more recent than this.
        private static readonly TimeSpan _checkInterval = TimeSpan.FromDays(1);

        private readonly string _culture;
        private readonly Version _appVersion;
        private DateTime _lastCheck;
        private Uri _installerUri;

        public WebManager(string culture, Version appVersion, DateTime lastCheck)
        {
            _culture = culture;
            _appVersion = appVersion;
            _lastCheck = lastCheck;
        }

        public Version NewExeVersion { get; private set; }

        public Exception LastException { get; private set; }

        public string HomeUrl
        {
            get { return Resources.Site; }
        }

        public string DownloadLocation { get; private set; }

        public bool OpenHomeUrl()
        {
            try
            {
                Process.Start(HomeUrl);
                return true;
            }
            catch (Exception ex)
            {
                LastException = ex;
                Logger.WriteError("WebManager.OpenHomeUrl()", "Не удалось открыть домашнюю страницу", ex);
                return false;
            }
        }

        /// <summary>
        /// A skipped check answers YourVersionIsAlright: the recent check already offered any newer
        /// version, so there is nothing to offer now.
        /// </summary>
        public UpdateCheckStatus CheckUpdates(bool forced)
        {
            if (forced)
                _lastCheck = DateTime.MinValue;
            if (DateTime.Now - _lastCheck < _checkInterval)
                return UpdateCheckStatus.YourVersionIsAlright;

            Uri updateUri;
            string answer;
            try
            {
                updateUri = new Uri(Config.Instance.UpdateUrl);
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.AcceptLanguage] = _culture;
                    answer = client.DownloadString(new Uri(updateUri, VERSION_FILE_NAME));
                }
            }
            catch (Exception ex)
            {
                LastException = ex;
                Logger.WriteError("WebManager.CheckUpdates()", "Ошибка при проверке обновлений", ex);
                return UpdateCheckStatus.Except;
            }

            _lastCheck = DateTime.Now;
            Config.Instance.LastCheckDateAndTime = _lastCheck;
            Config.Instance.Save();

            string[] lines = answer.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Version version;
            if (lines.Length < 2 || !Version.TryParse(lines[0].Trim(), out version))
            {
                Logger.WriteWarning("WebManager.CheckUpdates()", "Не удалось прочитать ответ о новой версии: " + answer);
                return UpdateCheckStatus.Unknown;
            }

            NewExeVersion = version;
            _installerUri = new Uri(updateUri, lines[1].Trim());
            DownloadLocation = Path.Combine(Path.GetTempPath(), Path.GetFileName(_installerUri.LocalPath));
            return version > _appVersion ? UpdateCheckStatus.YourVersionIsOld : UpdateCheckStatus.YourVersionIsAlright;
        }

        public bool DownloadNewVersion()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(_installerUri, DownloadLocation);
                }
                return true;
            }
            catch (Exception ex)
            {
                LastException = ex;
                Logger.WriteError("WebManager.DownloadNewVersion()", "Не удалось загрузить новую версию", ex);
                return false;
            }
        }
    }
}
