// SKELETON
namespace ZenreVex.Import
{
    public class MemoryMonitor { }
}
