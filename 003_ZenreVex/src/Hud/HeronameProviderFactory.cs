// SKELETON
namespace ZenreVex.Hud
{
    public static class HeronameProviderFactory { }
}
