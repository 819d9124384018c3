// SKELETON
namespace ZenreVex.Telemetry
{
    public static class LanguageHelper { }
}
