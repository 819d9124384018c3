using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Model
{
    public partial class ExpressionBuilder
    {
        /// <summary>
        /// Starts an empty formula.
        /// </summary>
        public ExpressionBuilder()
        {
            _expressionString = string.Empty;
            _filtersIds = new List<int>();
        }

        /// <summary>
        /// Goes on from the stat's formula and name.
        /// </summary>
        private ExpressionBuilder(ExpressionStat stat)
        {
            _expressionString = stat.Expression.Value;
            _filtersIds = stat.Expression.FiltersIds.ToList();
            _name = stat.Name;
        }
    }
}
