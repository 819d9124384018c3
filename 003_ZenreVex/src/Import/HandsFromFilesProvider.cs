// SKELETON
namespace ZenreVex.Import
{
    public static class HandsFromFilesProvider { }
}
