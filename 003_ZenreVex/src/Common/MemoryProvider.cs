// SKELETON
namespace ZenreVex.Common
{
    public class MemoryProvider { }
}
