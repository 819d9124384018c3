// SKELETON
namespace ZenreVex.DataView
{
    public class HandsCounterViewLogical { }
}
