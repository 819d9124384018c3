// SKELETON
namespace ZenreVex.Common
{
    public static class MultyEntityExtensions { }
}
