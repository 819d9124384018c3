using System.Linq;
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

        /// <summary>
        /// False when there is no expression. Otherwise true when any filter the expression uses
        /// depends on the board.
        /// </summary>
        public bool DependsOnBoard()
        {
            return Expression != null && Expression.FiltersIds.GetEntities().Any(x => x.DependsOnBoard());
        }

        public bool DependsOnHoleCardsPs()
        {
            return Expression != null && Expression.FiltersIds.GetEntities().Any(x => x.DependsOnHoleCardsPs());
        }

        /// <summary>
        /// Parameterless so protobuf can build the object when reading.
        /// </summary>
        public ExpressionStat()
        {
        }

        public ExpressionStat(StatisticalExpression expression)
        {
            Expression = expression;
        }
    }
}
