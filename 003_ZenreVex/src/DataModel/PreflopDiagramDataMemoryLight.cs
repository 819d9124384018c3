// SKELETON
namespace ZenreVex.DataModel
{
    public class PreflopDiagramDataMemoryLight { }
}
