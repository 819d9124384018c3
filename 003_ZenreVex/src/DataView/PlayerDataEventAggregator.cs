// SKELETON
namespace ZenreVex.DataView
{
    public class PlayerDataEventAggregator<T> { }
}
