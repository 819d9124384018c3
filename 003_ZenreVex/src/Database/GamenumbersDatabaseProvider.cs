// SKELETON
namespace ZenreVex.Database
{
    public class GamenumbersDatabaseProvider { }
}
