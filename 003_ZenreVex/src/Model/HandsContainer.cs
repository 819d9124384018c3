// SKELETON
namespace ZenreVex.Model
{
    public class HandsContainer : global::ZenreVex.Common.ProtoObject { }
}
