// SKELETON
namespace ZenreVex.DataModel
{
    public class NextActionStatDataSet { }
}
