using System.Globalization;
using System.IO;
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

        /// <summary>
        /// On the first start, before any window is built, the system's language is saved as the
        /// program's, so a later change of the system's language does not change it.
        /// </summary>
        public static void OnPreviewApplicatonLoading()
        {
            if (!File.Exists(ConfigLanguage.FilePath))
                ConfigLanguage.I.Save();
        }
    }
}
