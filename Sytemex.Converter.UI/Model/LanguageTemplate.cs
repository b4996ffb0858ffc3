/*
 * Holds a language entry with name, native name, ISO code and culture string, plus IsFirst and
 * IsLast flags that it only stores. Equality and hashing use only Name. ImagePath builds a
 * relative image path from the ISO code.
 */
using System;

namespace Sytemex.Converter.UI.Model
{
    public class LanguageTemplate
    {
        public override bool Equals(object obj)
        {
            // Any other type, or null, is unequal; two templates with the same Name, including two
            // null names, are equal whatever their other fields.
            LanguageTemplate other = obj as LanguageTemplate;

            if (other == null)
                return false;

            return Name == other.Name;
        }

		public LanguageTemplate(String name, String nativename, String isocode, String cult)
		{
			Name = name;
			NativeName = nativename;
			ISOCode = isocode;
			Culture = cult;
		}

        /// <summary>
        /// Hash from Name alone, matching Equals; a null name hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        private bool _isFirst;
        public bool IsFirst
        {
            get { return _isFirst; }
            set { _isFirst = value; }
        }

        private bool _isLast;
        public bool IsLast
        {
            get { return _isLast; }
            set { _isLast = value; }
        }

        private String _name;
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
		private String _nativeName;
        public String NativeName
        {
            get { return _nativeName; }
            set { _nativeName = value; }
        }
        
		private String _isoCode;
        public String ISOCode
        {
            get { return _isoCode; }
            set { _isoCode = value; }
        }
        
		private String _culture;
        public String Culture
        {
            get { return _culture; }
            set { _culture = value; }
        }

		public String ImagePath
		{
			get
			{
				// With ISOCode "de" this gives "../Resources/Images/language/de.png"; a null code
				// concatenates as empty, giving a file name of just ".png".
				return "../Resources/Images/language/" + ISOCode + ".png";
			}
		}
	}
}
