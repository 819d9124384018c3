using System;
using ProtoBuf;

namespace ZenreVex.Common
{
    /// <summary>
    /// A closed interval of values; Right may be positive infinity.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Range
    {
        /// <summary>
        /// Both ends are written even when zero, so a range read into an object whose initialiser
        /// set other ends comes back as saved.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public double Left;

        [ProtoMember(2, IsRequired = true)]
        public double Right;

        public Range()
        {
        }

        public Range(double left, double right)
        {
            Left = left;
            Right = right;
        }

        public bool Contains(double value, double epsilon = 0)
        {
            return value >= Left - epsilon && value <= Right + epsilon;
        }

        public bool Intersect(Range other, double epsilon = 0)
        {
            return Left <= other.Right + epsilon && other.Left <= Right + epsilon;
        }

        /// <summary>
        /// True when this range covers the whole of the other, within epsilon at each end.
        /// </summary>
        public bool Overlaps(Range other, double epsilon = 0.0001)
        {
            return Left <= other.Left + epsilon && Right >= other.Right - epsilon;
        }

        public static Range ZeroTo100 => new Range(0, 100);

        public static Range ZeroToInf => new Range(0, double.PositiveInfinity);

        /// <summary>
        /// One shared 0 to 100 range, for percentage defaults that are only compared, never
        /// changed.
        /// </summary>
        public static readonly Range ZeroTo100Instance = new Range(0, 100);

        /// <summary>
        /// One shared 0 to infinity range, for defaults that are only compared, never changed.
        /// </summary>
        public static readonly Range ZeroToInfInstance = new Range(0, double.PositiveInfinity);

        /// <summary>
        /// Both ends rounded to two decimals, an infinite right end shown as ∞, e.g. "0.5 - ∞".
        /// </summary>
        public string ToStringRounded()
        {
            string right = double.IsPositiveInfinity(Right) ? "∞" : Math.Round(Right, 2).ToString();
            return $"{Math.Round(Left, 2)} - {right}";
        }

        public Range Divide(double divisor)
        {
            return new Range(Left / divisor, Right / divisor);
        }

        public Range Clone()
        {
            return new Range(Left, Right);
        }

        public bool IsZeroToInf => Left == 0 && double.IsPositiveInfinity(Right);

        public bool IsFrom2To10 => Left == 2 && Right == 10;

        public override bool Equals(object obj)
        {
            return obj is Range other && Left == other.Left && Right == other.Right;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Left, Right);
        }
    }
}
