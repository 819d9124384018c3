/*
 * A serializable pair of integer X and Y coordinates, both set by the constructor.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
    [Serializable]
    public struct POINT
    {
        public int X;
        public int Y;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public POINT(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
