// SKELETON
namespace ZenreVex.DataModel
{
    public class PostflopCellHandData { }
}
