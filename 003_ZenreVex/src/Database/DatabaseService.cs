// SKELETON
namespace ZenreVex.Database
{
    public static class DatabaseService { }
}
