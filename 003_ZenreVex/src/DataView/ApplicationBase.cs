// SKELETON
namespace ZenreVex.DataView
{
    public static class ApplicationBase
    {
        public static bool IsInHelpMode;
    }
}
