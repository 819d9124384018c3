// SKELETON
namespace ZenreVex.Model
{
    public class HandsCounterCellContent : global::ZenreVex.Common.ProtoObject { }
}
