using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A stat computed from an expression over filter stats.
    /// </summary>
    [ProtoContract]
    public class ExpressionStat : MultiEntity
    {
        [ProtoMember(1)]
        public StatisticalExpression Expression;

        public ExpressionStat()
        {
        }

        public ExpressionStat(StatisticalExpression expression)
        {
            Expression = expression;
        }
    }
}
