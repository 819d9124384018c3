// SKELETON
namespace ZenreVex.DataModel
{
    public class BoardGroupStatData { }
}
