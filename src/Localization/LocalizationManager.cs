using UnityEngine;

namespace Localization
{
    /// <summary>
    /// The game's texts in the system language: Russian when the system is Russian, else English.
    /// </summary>
    public static class LocalizationManager
    {
        public static bool UseRussianFont
        {
            get { return Application.systemLanguage == SystemLanguage.Russian; }
        }

        /// <summary>
        /// The text of id in the current language, or fallback for an unknown id.
        /// </summary>
        public static string getLocalizedString(string id, string fallback)
        {
            string[] texts;
            if (!LocalizedStrings.Table.TryGetValue(id, out texts)) return fallback;
            return texts[UseRussianFont ? 1 : 0];
        }
    }
}
