// SKELETON
namespace ZenreVex.Model
{
    public class StatCellContent : global::ZenreVex.Common.ProtoObject { }
}
