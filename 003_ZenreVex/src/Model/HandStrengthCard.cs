// SKELETON
namespace ZenreVex.Model
{
    public class HandStrengthCard : global::ZenreVex.Common.ProtoObject { }
}
