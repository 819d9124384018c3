// SKELETON
namespace ZenreVex.Database
{
    public class PlayersCashFilter { }
}
