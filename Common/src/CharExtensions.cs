namespace Common
{
    public static class CharExtensions
    {
        /// <summary>
        /// Only '0' to '9'; char.IsDigit would also accept other Unicode decimal digits.
        /// </summary>
        public static bool IsDigit(this char c)
        {
            return c >= '0' && c <= '9';
        }

        public static bool IsNonZeroDigit(this char c)
        {
            return c >= '1' && c <= '9';
        }

        public static bool IsDigitOrComma(this char c)
        {
            return c.IsDigit() || c == ',';
        }

        public static bool IsPointOrComma(this char c)
        {
            return c == '.' || c == ',';
        }
    }
}
