using System.Collections.Generic;

namespace EscapeEngine
{
    /// <summary>
    /// Button sizes for each language, read by ApplicationSettings from FontConfig.xml.
    /// </summary>
    public class FontConfig
    {
        public List<Language> Languages;

        /// <summary>
        /// The entry of the active language (Localization.language).
        /// </summary>
        public Language GetLanguageConfig()
        {
            return Languages.Find(language => language.Name == Localization.language);
        }
    }
}
