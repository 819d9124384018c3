using System.Globalization;
using ZenreVex.Config;

namespace ZenreVex.Telemetry
{
    public static class LanguageHelper
    {
        /// <summary>
        /// Russian when the system's user interface is in Russian, English otherwise.
        /// </summary>
        public static Language GetDefaultLanguage()
        {
            return CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "ru" ? Language.Russian : Language.English;
        }
    }
}
