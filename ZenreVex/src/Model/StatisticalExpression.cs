using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Common;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A stat formula over filter ids, e.g. "Cases(12) / Opps(12) * 100", with the ids it names.
    /// </summary>
    [ProtoContract]
    public class StatisticalExpression : ProtoObject
    {
        [ProtoMember(1)]
        public string Value;
        [ProtoMember(2)]
        public int[] FiltersIds = new int[0];

        private StatisticalExpression()
        {
        }

        public StatisticalExpression(string value, int[] filtersIds)
        {
            Value = value;
            FiltersIds = filtersIds;
        }

        /// <summary>
        /// Reads a formula written with filter names, e.g. "Cases(Raised 1st) / Opps(Raised 1st)":
        /// each function argument that is the name of a stored filter becomes that filter's id.
        /// Ids are kept, and an argument that names no filter is left as it is.
        /// </summary>
        public static StatisticalExpression ParseNames(string text)
        {
            var result = new StringBuilder();
            var filtersIds = new List<int>();
            var pos = 0;

            while (pos < text.Length)
            {
                var open = text.IndexOf('(', pos);
                var close = open > 0 && char.IsLetter(text[open - 1]) ? FindClosingBracket(text, open) : -1;
                if (open < 0 || close < 0)
                {
                    // A bracket that follows no function name only groups.
                    var end = open < 0 ? text.Length : open + 1;
                    result.Append(text, pos, end - pos);
                    pos = end;
                    continue;
                }

                result.Append(text, pos, open + 1 - pos);
                var argument = text.Substring(open + 1, close - open - 1);
                int filterId;
                if (!int.TryParse(argument.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out filterId))
                    filterId = Workflow.GetOrThrow<Repository<Filter>>().GetByName(argument.Trim())?.Id ?? 0;

                if (filterId != 0)
                {
                    filtersIds.Add(filterId);
                    result.Append(filterId.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    result.Append(argument);
                }

                result.Append(')');
                pos = close + 1;
            }

            return new StatisticalExpression(result.ToString(), filtersIds.ToArray());
        }

        /// <summary>
        /// The bracket closing the one at open, nested pairs skipped; -1 when it is missing.
        /// </summary>
        private static int FindClosingBracket(string text, int open)
        {
            var depth = 0;
            for (var i = open + 1; i < text.Length; i++)
            {
                if (text[i] == '(')
                    depth++;
                else if (text[i] == ')' && depth-- == 0)
                    return i;
            }
            return -1;
        }
    }
}
