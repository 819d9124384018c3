// SKELETON
namespace ZenreVex.Import
{
    public class BuildStatsWorkerObserver { }
}
