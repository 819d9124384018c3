using System;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// Evaluates a hand-strength expression once its cell keys are replaced by True or False:
    /// ! binds tightest, then &amp;&amp;, then ||; brackets group and spaces are skipped.
    /// </summary>
    public static class HandStrengthExpressionHelper
    {
        /// <summary>
        /// Throws ArgumentException for leftover text, an unclosed bracket or a missing operand. An
        /// empty or all-space string also throws.
        /// </summary>
        public static bool Evaluate(string expression)
        {
            int pos = 0;
            bool result = ReadOr(expression, ref pos);

            // Trailing spaces are accepted. Anything else left over throws, so "True False" fails
            // at "False".
            SkipSpaces(expression, ref pos);
            if (pos != expression.Length)
                throw new ArgumentException($"Unexpected \"{expression.Substring(pos)}\" in \"{expression}\"");

            return result;
        }

        private static bool ReadOr(string expression, ref int pos)
        {
            bool result = ReadAnd(expression, ref pos);
            // Left-associative. The right side is always parsed before combining, so a syntax
            // error after a true left side still throws.
            while (TryRead(expression, ref pos, "||"))
            {
                bool right = ReadAnd(expression, ref pos);
                result = result || right;
            }
            return result;
        }

        private static bool ReadAnd(string expression, ref int pos)
        {
            bool result = ReadOperand(expression, ref pos);
            while (TryRead(expression, ref pos, "&&"))
            {
                bool right = ReadOperand(expression, ref pos);
                result = result && right;
            }
            return result;
        }

        private static bool ReadOperand(string expression, ref int pos)
        {
            // Applies only to one operand, so "!True && False" is (!True) && False, which is
            // false.
            if (TryRead(expression, ref pos, "!"))
                return !ReadOperand(expression, ref pos);

            if (TryRead(expression, ref pos, "("))
            {
                bool result = ReadOr(expression, ref pos);
                if (!TryRead(expression, ref pos, ")"))
                    throw new ArgumentException($"Missing \")\" in \"{expression}\"");
                return result;
            }

            // The match is ordinal and case-sensitive against "True" and "False", so "true"
            // throws.
            if (TryRead(expression, ref pos, bool.TrueString))
                return true;
            if (TryRead(expression, ref pos, bool.FalseString))
                return false;

            throw new ArgumentException($"Expected True, False, ! or \"(\" at {pos} in \"{expression}\"");
        }

        private static bool TryRead(string expression, ref int pos, string token)
        {
            SkipSpaces(expression, ref pos);
            // Checks the length first, because CompareOrdinal on a range past the end would throw
            // rather than return false.
            if (pos + token.Length > expression.Length || string.CompareOrdinal(expression, pos, token, 0, token.Length) != 0)
                return false;

            pos += token.Length;
            return true;
        }

        private static void SkipSpaces(string expression, ref int pos)
        {
            while (pos < expression.Length && char.IsWhiteSpace(expression[pos]))
                pos++;
        }
    }
}
