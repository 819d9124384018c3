/*
 * Integer rectangle value type with a position, a size and derived far edges.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
    public struct IntRect
    {
        public int X { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int Y { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int Width { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int Height { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Right and Bottom are computed on each read, so they follow later changes to X, Y, Width
        /// or Height; e.g. X 10 with Width 5 gives Right 15.
        /// </summary>
        public int Right
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return X + Width; }
        }
        public int Bottom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Y + Height; }
        }

        /// <summary>
        /// Values are stored as given; negative sizes are accepted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IntRect(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
