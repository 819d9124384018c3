/*
 * Holds a change in position and size as four doubles, scales it into a new instance, formats it
 * as "X,Y; Width,Height" and tests whether any component reaches a threshold in magnitude.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
    public partial class DeltaSize
    {
        public double X;
        public double Y;
        public double Width;
        public double Height;

        public DeltaSize(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeltaSize GetMultiplied(double multiplier)
        {
            // Returns a new instance and leaves this one unchanged, e.g. multiplier 2 on (1,2,3,4)
            // gives (2,4,6,8).
            return new DeltaSize(X * multiplier, Y * multiplier, Width * multiplier, Height * multiplier);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"{X},{Y}; {Width},{Height}";
        }

        /// <summary>
        /// True when any component reaches delta in magnitude, so a change of exactly delta counts
        /// as bigger.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBiggerThan(double delta)
        {
            // A NaN component fails every comparison here, so it counts as bigger.
            if (Math.Abs(X) < delta &&
                Math.Abs(Y) < delta &&
                Math.Abs(Width) < delta &&
                Math.Abs(Height) < delta)
                return false;
            return true;
        }
    }
}
