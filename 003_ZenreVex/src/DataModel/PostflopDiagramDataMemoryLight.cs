// SKELETON
namespace ZenreVex.DataModel
{
    public class PostflopDiagramDataMemoryLight { }
}
