using System;

namespace Common
{
    public static class MathExtensions
    {
        public static double Rounded(this double value, int digits = 2)
        {
            // Math.Round rounds halves to even: 0.125 becomes 0.12, not 0.13.
            return Math.Round(value, digits);
        }

        public static bool IsAlmostZero(this double value, double epsilon = 1e-6)
        {
            return Math.Abs(value) < epsilon;
        }

        public static bool IsAlmostEqual(this double value, double other, double epsilon = 1e-6)
        {
            // The == catches equal infinities, whose difference is NaN and would fail the test.
            return value == other || Math.Abs(value - other) < epsilon;
        }
    }
}
