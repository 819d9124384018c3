// SKELETON
namespace ZenreVex.DataView
{
    public class PreflopDiagramSize { }
}
