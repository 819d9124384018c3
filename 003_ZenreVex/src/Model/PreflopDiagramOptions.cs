// SKELETON
namespace ZenreVex.Model
{
    public class PreflopDiagramOptions : global::ZenreVex.Common.ProtoObject { }
}
