// SKELETON
namespace ZenreVex.Database
{
    public class PlayerInListViewModel { }
}
