// SKELETON
namespace ZenreVex.Model
{
    public class Popup : global::ZenreVex.Common.ProtoObject { }
}
