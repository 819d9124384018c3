// SKELETON
namespace ZenreVex.Database
{
    public class PlayersTournametnsFilter { }
}
