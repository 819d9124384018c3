// SKELETON
namespace ZenreVex.Database
{
    public class PlayerHandsData { }
}
