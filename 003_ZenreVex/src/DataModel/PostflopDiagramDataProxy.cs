// SKELETON
namespace ZenreVex.DataModel
{
    public class PostflopDiagramDataProxy { }
}
