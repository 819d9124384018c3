// SKELETON
namespace ZenreVex.Import
{
    public class BuildStatsWorkerObserversController { }
}
