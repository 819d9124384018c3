// SKELETON
namespace ZenreVex.Database
{
    public static class HandsFromDatabaseProvider { }
}
