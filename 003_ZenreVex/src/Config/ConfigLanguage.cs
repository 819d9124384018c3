// SKELETON
namespace ZenreVex.Config
{
    public class ConfigLanguage
    {
        public static ConfigLanguage I;
        public Language Language;
    }

    public enum Language { English, Russian }
}
