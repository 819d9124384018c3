using System;
using System.Globalization;
using ZenreVex.DataModel;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    /// <summary>
    /// Evaluates a stat formula: numbers, the functions Value, Cases, Opps, WonHandCases,
    /// WentToSDCases and WonHandAtSDCases of a filter id, + - * /, the comparisons &lt; &lt;= &gt;
    /// &gt;= == !=, !, &amp;&amp;, || and brackets. The result is a double or a bool.
    /// </summary>
    public static class ExpressionHelper
    {
        /// <summary>
        /// Evaluates over empty stat data for every filter, so a well-formed formula gives its kind
        /// of result and a faulty one throws with the reason.
        /// </summary>
        public static object TestEvaluate(StatisticalExpression expression)
        {
            // Every filter id maps to a new empty StatData, so the structure and operand types are
            // checked but not whether the filters exist.
            return new Parser(expression.Value, filterId => new StatData()).Evaluate();
        }

        /// <summary>
        /// Evaluates over the stats of the game type (empty ones for filters it has none of);
        /// null when the formula is missing or faulty.
        /// </summary>
        public static object TryEvaluate(StatisticalExpression expression, GameTypeStatData gameTypeStatData)
        {
            if (expression == null)
                return null;
            try
            {
                // A null gameTypeStatData, or a null from GetStatData, gives an empty StatData
                // instead of failing.
                return new Parser(expression.Value, filterId => gameTypeStatData?.GetStatData(filterId) ?? new StatData()).Evaluate();
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Recursive descent, one Read method per precedence level from lowest to highest: ||,
        /// &amp;&amp;, comparison, + -, * /, unary, operand. Each level reads its operands through
        /// the next one.
        /// </summary>
        private class Parser
        {
            private readonly string _expression;
            private readonly Func<int, StatData> _getStatData;
            /// <summary>
            /// Index of the next unread character; it only moves forward.
            /// </summary>
            private int _pos;

            public Parser(string expression, Func<int, StatData> getStatData)
            {
                _expression = expression;
                _getStatData = getStatData;
            }

            public object Evaluate()
            {
                var result = ReadOr();
                SkipSpaces();
                // Leftover text is an error, so "1 2" fails instead of giving 1.
                if (_pos != _expression.Length)
                    throw new ArgumentException($"Unexpected \"{_expression.Substring(_pos)}\"");
                return result;
            }

            private object ReadOr()
            {
                var result = ReadAnd();
                while (TryRead("||"))
                {
                    var right = ReadAnd();
                    // | and & don't short-circuit: both sides are always evaluated and must both
                    // be bool, so "(1 < 2) || 3" throws.
                    result = ToBool(result, "||") | ToBool(right, "||");
                }
                return result;
            }

            private object ReadAnd()
            {
                var result = ReadComparison();
                while (TryRead("&&"))
                {
                    var right = ReadComparison();
                    result = ToBool(result, "&&") & ToBool(right, "&&");
                }
                return result;
            }

            private object ReadComparison()
            {
                var left = ReadSum();
                // Two-character operators are tried first, so "<=" is not read as "<".
                foreach (var op in new[] { "<=", ">=", "==", "!=", "<", ">" })
                {
                    if (!TryRead(op))
                        continue;

                    // Comparisons take numbers only; comparing two bools throws.
                    var l = ToDouble(left, op);
                    var r = ToDouble(ReadSum(), op);
                    // One comparison per level: in "1 < 2 < 3" the second "<" is left unread and
                    // Evaluate rejects it.
                    switch (op)
                    {
                        case "<=": return l <= r;
                        case ">=": return l >= r;
                        // Exact double equality; NaN equals nothing, not even itself.
                        case "==": return l == r;
                        case "!=": return l != r;
                        case "<": return l < r;
                        default: return l > r;
                    }
                }
                return left;
            }

            private object ReadSum()
            {
                var result = ReadProduct();
                // Left-associative: 8 - 3 - 2 gives 3.
                while (true)
                {
                    if (TryRead("+"))
                        result = ToDouble(result, "+") + ToDouble(ReadProduct(), "+");
                    else if (TryRead("-"))
                        result = ToDouble(result, "-") - ToDouble(ReadProduct(), "-");
                    else
                        return result;
                }
            }

            private object ReadProduct()
            {
                var result = ReadUnary();
                while (true)
                {
                    // Division by zero is no error: 1 / 0 gives positive infinity and 0 / 0 gives
                    // NaN.
                    if (TryRead("*"))
                        result = ToDouble(result, "*") * ToDouble(ReadUnary(), "*");
                    else if (TryRead("/"))
                        result = ToDouble(result, "/") / ToDouble(ReadUnary(), "/");
                    else
                        return result;
                }
            }

            private object ReadUnary()
            {
                // Unary operators bind tighter than binary ones: -2 * 3 is (-2) * 3, and "!1 < 2"
                // applies ! to 1 and throws, so negating a comparison needs brackets.
                if (TryRead("!"))
                    return !ToBool(ReadUnary(), "!");
                // A minus here also allows "2 - -3", which gives 5.
                if (TryRead("-"))
                    return -ToDouble(ReadUnary(), "-");
                return ReadOperand();
            }

            private object ReadOperand()
            {
                if (TryRead("("))
                {
                    var result = ReadOr();
                    if (!TryRead(")"))
                        throw new ArgumentException($"Missing \")\" at {_pos}");
                    return result;
                }

                var start = _pos;
                // Digits and points only: no sign, exponent or group separator. TryRead above has
                // already skipped leading spaces.
                while (_pos < _expression.Length && (char.IsDigit(_expression[_pos]) || _expression[_pos] == '.'))
                    _pos++;
                if (_pos > start)
                    return double.Parse(_expression.Substring(start, _pos - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);

                // Function names are letters only and are matched case-sensitively in GetValue.
                while (_pos < _expression.Length && char.IsLetter(_expression[_pos]))
                    _pos++;
                if (_pos == start)
                    throw new ArgumentException($"A number, a function or \"(\" is expected at {_pos}");

                var function = _expression.Substring(start, _pos - start);
                if (!TryRead("("))
                    throw new ArgumentException($"\"(\" is expected after {function}");
                // The argument runs to the first ")" after the name, so it can't hold brackets:
                // "Value((3))" fails with filter "(3".
                var close = _expression.IndexOf(')', _pos);
                if (close < 0)
                    throw new ArgumentException($"Missing \")\" after {function}");
                // Spaces inside are trimmed: "Value( 12 )" reads filter 12.
                var argument = _expression.Substring(_pos, close - _pos).Trim();
                _pos = close + 1;

                int filterId;
                // NumberStyles.None allows plain digits only, so a sign fails; so does an id
                // beyond int range, reported as not found.
                if (!int.TryParse(argument, NumberStyles.None, CultureInfo.InvariantCulture, out filterId))
                    throw new ArgumentException($"Filter \"{argument}\" is not found");

                // The stat data is fetched before the function name is checked, so an unknown
                // function still calls _getStatData.
                return GetValue(function, _getStatData(filterId));
            }

            private static double GetValue(string function, StatData data)
            {
                switch (function)
                {
                    // A missing stat value becomes NaN, so every comparison with it is false
                    // except !=.
                    case "Value": return data.StatValueDouble() ?? double.NaN;
                    case "Cases": return data.Cases;
                    case "Opps": return data.Opportunities;
                    case "WonHandCases": return data.WonHandCases;
                    case "WentToSDCases": return data.WentToSdCases;
                    case "WonHandAtSDCases": return data.WonHandAtSdCases;
                    default: throw new ArgumentException($"Unknown function \"{function}\"");
                }
            }

            private static double ToDouble(object value, string op)
            {
                // No conversion between bool and number: "(1 < 2) + 1" throws.
                if (value is double d)
                    return d;
                throw new ArgumentException($"\"{op}\" needs numbers");
            }

            private static bool ToBool(object value, string op)
            {
                if (value is bool b)
                    return b;
                throw new ArgumentException($"\"{op}\" needs true or false");
            }

            private bool TryRead(string token)
            {
                SkipSpaces();
                // Ordinal, case-sensitive match at the current position; spaces before it are
                // skipped even when it doesn't match.
                if (_pos + token.Length > _expression.Length || string.CompareOrdinal(_expression, _pos, token, 0, token.Length) != 0)
                    return false;
                _pos += token.Length;
                return true;
            }

            private void SkipSpaces()
            {
                while (_pos < _expression.Length && char.IsWhiteSpace(_expression[_pos]))
                    _pos++;
            }
        }
    }
}
