namespace ZenreVex.DataModel
{
    public static class ComparisonHelper
    {
        /// <summary>
        /// The largest of the values; double.MinValue when there are none.
        /// </summary>
        public static double Max(params double[] values)
        {
            double result = double.MinValue;
            foreach (double value in values)
            {
                if (value > result)
                    result = value;
            }
            return result;
        }

        /// <summary>
        /// The smallest of the values; double.MaxValue when there are none.
        /// </summary>
        public static double Min(params double[] values)
        {
            double result = double.MaxValue;
            foreach (double value in values)
            {
                if (value < result)
                    result = value;
            }
            return result;
        }
    }
}
