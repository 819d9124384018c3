// SKELETON
namespace ZenreVex.DataModel
{
    public class BetSizingDataSet { }
}
