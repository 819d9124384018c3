// SKELETON
namespace ZenreVex.DataModel
{
    public class CheckFilterData { }
}
