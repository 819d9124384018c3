// SKELETON
namespace ZenreVex.DataModel
{
    public class StatDataPeriodical { }
}
