// SKELETON
namespace ZenreVex.DataView
{
    public static class PreflopDiagramAllowedSizes { }
}
