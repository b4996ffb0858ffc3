/*
 * The interface languages the program has resources for (Properties/Resources.resx is English, the
 * default; Resources.ru.resx is Russian), offered in the options form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Sytemex.Converter.UI.Model
{
    public static class Languages
    {
        private static readonly ReadOnlyCollection<LanguageTemplate> _languagesList = CreateLanguagesList();

        public static ReadOnlyCollection<LanguageTemplate> LanguagesList
        {
            get { return _languagesList; }
        }

        /// <summary>
        /// Язык с данным ISO-кодом; для неизвестного или пустого кода - язык по умолчанию (английский)
        /// </summary>
        public static LanguageTemplate GetLanguage(String isoCode)
        {
            return _languagesList.FirstOrDefault(l => l.ISOCode == isoCode) ?? _languagesList[0];
        }

        private static ReadOnlyCollection<LanguageTemplate> CreateLanguagesList()
        {
            List<LanguageTemplate> list = new List<LanguageTemplate>
            {
                new LanguageTemplate("English", "English", "en", "en-US"),
                new LanguageTemplate("Russian", "Русский", "ru", "ru-RU")
            };
            list[0].IsFirst = true;
            list[list.Count - 1].IsLast = true;
            return new ReadOnlyCollection<LanguageTemplate>(list);
        }
    }
}
