// SKELETON
namespace ZenreVex.Common
{
    public static class ThicknessHelper { }
}
