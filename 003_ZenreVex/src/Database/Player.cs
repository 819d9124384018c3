// SKELETON
namespace ZenreVex.Database
{
    public class Player { }
}
