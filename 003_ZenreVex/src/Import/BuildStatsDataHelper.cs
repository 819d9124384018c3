// SKELETON
namespace ZenreVex.Import
{
    public class BuildStatsDataHelper { }
}
