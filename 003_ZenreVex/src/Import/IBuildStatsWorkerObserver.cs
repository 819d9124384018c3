// SKELETON
namespace ZenreVex.Import
{
    public interface IBuildStatsWorkerObserver { }
}
