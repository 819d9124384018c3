using System.Collections.Generic;
using System.Linq;
using ZenreVex.Model;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// A hand-strength filter ready for matching: a boolean expression over cell keys, with
    /// True, False, !, &amp;&amp;, || and brackets, and the cell each key stands for.
    /// </summary>
    public class HandStrengthProxy
    {
        public string Exression;
        public Dictionary<string, HandStrengthCardCell> Cells = new Dictionary<string, HandStrengthCardCell>();

        /// <summary>The expression is one cell key alone, maybe in brackets, and not negated.</summary>
        public bool IsSingleCellExpression => Cells.Count == 1 && Exression != null && Exression.Trim('(', ')', ' ') == Cells.Keys.First();

        /// <summary>
        /// The card's items in reading order: a cell is its key ({0}, {1}, …), a nested card its
        /// expression in brackets; Not, AndNot and OrNot negate the item after them.
        /// </summary>
        public static HandStrengthProxy FromCard(HandStrengthCard card)
        {
            var proxy = new HandStrengthProxy();
            proxy.Exression = proxy.Add(card);
            return proxy;
        }

        private string Add(HandStrengthCard card)
        {
            return string.Concat(card.Items.Select(item =>
            {
                switch (item)
                {
                    case HandStrengthCardCell cell:
                        var key = "{" + Cells.Count + "}";
                        Cells[key] = cell;
                        return key;
                    case HandStrengthCard nested:
                        return "(" + Add(nested) + ")";
                    default:
                        return Operators[((HandStrengthCardOperator)item).Operator];
                }
            }));
        }

        private static readonly Dictionary<HandStrengthOperators, string> Operators = new Dictionary<HandStrengthOperators, string>
        {
            { HandStrengthOperators.Or, " || " }, { HandStrengthOperators.And, " && " }, { HandStrengthOperators.Not, "!" },
            { HandStrengthOperators.AndNot, " && !" }, { HandStrengthOperators.OrNot, " || !" }
        };
    }
}
