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
    }
}
