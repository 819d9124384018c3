// SKELETON
namespace ZenreVex.DataView
{
    public class PostflopDiagramViewLogical { }
}
