// SKELETON
namespace ZenreVex.Import
{
    public class BuildStatsHandData { }
}
