// SKELETON
namespace ZenreVex.DataView
{
    public class PreflopDiagramDataRendered { }
}
