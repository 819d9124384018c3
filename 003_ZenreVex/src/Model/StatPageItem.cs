// SKELETON
namespace ZenreVex.Model
{
    public class StatPageItem : global::ZenreVex.Common.ProtoObject { }
}
