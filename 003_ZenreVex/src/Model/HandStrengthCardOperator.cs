// SKELETON
namespace ZenreVex.Model
{
    public class HandStrengthCardOperator : global::ZenreVex.Common.ProtoObject { }
}
