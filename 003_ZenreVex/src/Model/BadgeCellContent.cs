// SKELETON
namespace ZenreVex.Model
{
    public class BadgeCellContent : global::ZenreVex.Common.ProtoObject { }
}
