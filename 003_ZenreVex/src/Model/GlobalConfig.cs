// SKELETON
namespace ZenreVex.Model
{
    public static class GlobalConfig { }
}
