/*
 * Keeps the application settings as one lazily created instance stored as XML under the local
 * application data folder. Instance deserializes the file on first access under a lock. If reading
 * fails for any reason, it builds a default instance and saves it right away. Reload drops the
 * cached instance so the next access reads the file again, and Save overwrites the whole file
 * unless NeedSave is false. IsAudio is a read-only false, so the video settings file name is the
 * one used.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Sytemex.Converter.UI.Utils;
using Sytemex.Converter.UI.ViewModel;
using CAVEditLib;

namespace Sytemex.Converter.UI.Model
{
    public class Config
    {
        /// <summary>
        /// The leading backslash is needed because the name is appended directly to the folder path
        /// returned by GetFolderPath.
        /// </summary>
        private static readonly string _configFileNameAudio = "\\SytemexAudioConverterSettings.cfg";
        private static readonly string _configFileNameVideo = "\\TelvaVikSettings.cfg";

        /// <summary>
        /// Null until the first Instance access, and again after Reload.
        /// </summary>
        private static Config _instance;
        //----------------------------------------------------------------------------------------------------------
        // инстанс
        //----------------------------------------------------------------------------------------------------------
        private static readonly object _lockFlag = new object();

        public static bool IsAudio
        {
            get
            {
                return _isAudio;
            }
        }

        /// <summary>
        /// Always false, so ConfigFileName always yields the video file name.
        /// </summary>
        private static readonly bool _isAudio = false;

        public static bool ShouldWriteLog
        {
            get
            {
                return _shouldLog;
            }
        }
        /// <summary>
        /// Always false; nothing in this class can change it.
        /// </summary>
        private static readonly bool _shouldLog = false;

        //----------------------------------------------------------------------------------------------------------
        // Instance
        //----------------------------------------------------------------------------------------------------------
        [XmlIgnore]
        public static Config Instance
        {
            get
            {
                // The lock makes the null check and the file read happen once, even when several
                // threads ask at the same time.
                lock (_lockFlag)
                {
                    if (_instance == null) _instance = ReadConfigSettingFromFile();
                }
                return _instance;
            }
        }
        private static Config ReadConfigSettingFromFile()
        {
            try
            {
                string fileName = Config.ConfigFileFullName;
                Logger.WriteInfo("Файл настроек: " + fileName);
                using (FileStream fs = File.OpenRead(fileName))
                {
                    var entrySerializer = new XmlSerializer(typeof(Config));
                    return (Config)entrySerializer.Deserialize(fs);
                }
            }
            catch (Exception e)
            {
                // Covers a missing file, unreadable XML and access errors alike; the defaults are
                // saved at once so the next start finds a file, and a failed save is only logged.
                Logger.WriteError("Config.Insance", "Не удалось десериализовать настройки из файла - создаем новый экземпляр", e);
                Config c = new Config();
                c.Save();
                return c;
            }
        }

        /// <summary>
        /// Kept out of the XML, so it exists only for the running session.
        /// </summary>
        [XmlIgnore]
        public bool HasChanged { get; set; }

        //----------------------------------------------------------------------------------------------------------
        //
        // Свойства XML-сериализации настроек приложения
        //
        //----------------------------------------------------------------------------------------------------------
        public string ActiveLanguage { get; set; }

        public DateTime LastCheckDateAndTime { get; set; }
        
        public bool CheckUpdates { get; set; }

        public string UpdateUrl { get; set; }
        
        /// <summary>
        /// Serialized like the other settings, so a false value stored in the file turns every
        /// later Save into a no-op.
        /// </summary>
        public bool NeedSave { get; set; }

        public static string ConfigFileFullName
        {
            get
            {
                // For example, the local application data folder followed by
                // \TelvaVikSettings.cfg.
                return System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigFileName;
            }
        }

        public static string ConfigFileName
        {
            get
            {
                return IsAudio ? _configFileNameAudio : _configFileNameVideo;
            }
        }

        public static void Reload()
        {
            // Only clears the cache without reading anything; the next Instance access reloads the
            // file, or recreates it with defaults.
            _instance = null;
        }

        /// <summary>
        /// XmlSerializer creates the object through this constructor and then sets only the
        /// elements present in the file, so these defaults remain for any setting the file lacks.
        /// </summary>
        private Config()
        {
            LastCheckDateAndTime = DateTime.MinValue;
            CheckUpdates = true;
            UpdateUrl = Properties.Resources.Site;
            NeedSave = true;
        }

        public void Save()
        {
            if (!NeedSave) return;
            string fileName = Config.ConfigFileFullName;
            try
            {
                // FileMode.Create truncates an existing file, so every save replaces the whole
                // file.
                using (FileStream fs = new FileStream(fileName, System.IO.FileMode.Create))
                {
                    var entrySerializer = new XmlSerializer(typeof(Config));
                    entrySerializer.Serialize(fs, this);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; the caller is not told that the settings were
                // not written.
                Logger.WriteError("Config.Save()", "Ошика при сохранении файла настроек:", ex);
            }
        }
    }
}
