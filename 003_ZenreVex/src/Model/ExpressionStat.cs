using ProtoBuf;

namespace ZenreVex.Model
{
    /// <summary>
    /// A stat computed from an expression over filter stats. The stat packages only name the type.
    /// </summary>
    [ProtoContract]
    public class ExpressionStat
    {
    }
}
