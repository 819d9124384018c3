/*
 * A serializable rectangle stored as four integer edge coordinates rather than as an origin plus a
 * size; the constructor takes them in left, top, right, bottom order.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
    [Serializable]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RECT(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
