// SKELETON
namespace ZenreVex.DataModel
{
    public class GameTypeStatData { }
}
