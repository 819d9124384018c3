// SKELETON
namespace ZenreVex.Import
{
    public static class ImportHelper { }
}
