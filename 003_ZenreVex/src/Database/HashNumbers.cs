// SKELETON
namespace ZenreVex.Database
{
    public class HashNumbers { }
}
