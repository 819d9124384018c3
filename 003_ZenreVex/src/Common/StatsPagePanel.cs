// SKELETON
namespace ZenreVex.Common
{
    public class StatsPagePanel { }
}
