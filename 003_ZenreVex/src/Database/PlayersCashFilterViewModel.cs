// SKELETON
namespace ZenreVex.Database
{
    public class PlayersCashFilterViewModel { }
}
