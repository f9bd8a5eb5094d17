using System.Globalization;

namespace Nemesis
{
    /// <summary>
    /// The language of the simulator's texts. LanguageType values are Windows primary language
    /// ids (English = 9), so the language table is read in that culture.
    /// </summary>
    public class Language
    {
        private Language(LanguageType languageType)
        {
            LanguageType = languageType;
        }

        public LanguageType LanguageType { get; private set; }

        public static Language CreateInstance(LanguageType languageType)
        {
            global::Language.Properties.Resources.Culture = languageType == LanguageType.None ? null : new CultureInfo((int)languageType);
            return new Language(languageType);
        }
    }
}
