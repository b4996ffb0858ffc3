/*
 * Backs the options form: the language list, the app version, the site and help links, and the
 * chosen language. The choice is read lazily from Config's active language and kept only in this
 * view model when changed. Save writes it to Config and saves it only when its ISO code differs
 * from the active one.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.Properties;

namespace Sytemex.Converter.UI.ViewModel
{
    internal class OptionsFormVM : ViewModelBase
    {
        private int _height = 300;

        #region PROPERTIES

        public ReadOnlyCollection<LanguageTemplate> LanguagesList => Languages.LanguagesList;

        public string AppVersion => AppVM.Instance.AppVersion.ToString();
        
        public int FormHeight => _height;

        /// <summary>
        /// The clip rectangle is fixed at 455 wide and is as tall as FormHeight, which is 300.
        /// </summary>
        public Rect FormClipRectangle => new Rect(0, 0, 455, FormHeight);

        private LanguageTemplate _selectedLanguage;

        public LanguageTemplate SelectedLanguage
        {
            get
            {
                if (_selectedLanguage == null)
                    _selectedLanguage = Languages.GetLanguage(Config.Instance.ActiveLanguage);

                return _selectedLanguage;
            }
            set
            {
                // No change notification and no saving happen here; Save commits the choice.
                if (_selectedLanguage == value) return;

                _selectedLanguage = value;
            }
        }

        #endregion //PROPERTIES


        internal void Save()
        {
            if (Config.Instance.ActiveLanguage != _selectedLanguage.ISOCode)
            {
                Config.Instance.ActiveLanguage = _selectedLanguage.ISOCode;
                Config.Instance.HasChanged = true;
                Config.Instance.Save();
            }
        }

        internal void LinkToSiteExecuted(Uri uri)
        {
            if (uri == null) return;

            Process.Start(new ProcessStartInfo(uri.AbsoluteUri));
        }

        public string WebSiteLink
        {
            get
            {
                var retval = Resources.Site;
                // When Config.IsAudio is set, the link is lowercased before the replace, so the
                // match ignores case and the returned link is all lowercase.
                if (Config.IsAudio) retval = retval.ToLower().Replace("videoconverter", "audioconverter");
                return retval;
            }
        }
        
        public string HelpLink
        {
            get
            {
                var retval = Resources.Help;
                // Same rewrite as WebSiteLink, applied to the help link.
                if (Config.IsAudio) retval = retval.ToLower().Replace("videoconverter", "audioconverter");
                return retval;
            }
        }
    } //OptionsFormVM
} //Sytemex.Converter.UI.ViewModel
