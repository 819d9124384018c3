namespace ZenreVex.Common
{
    /// <summary>
    /// Packs small values into the bits of a number: count bits starting at bit offset.
    /// </summary>
    public static class BitHelper
    {
        public static int GetBits(long data, int count, int offset)
        {
            return (int)((data >> offset) & ((1L << count) - 1));
        }

        public static int GetBits(this int data, int count, int offset)
        {
            return GetBits((long)data, count, offset);
        }

        public static long SetBits(long data, int value, int count, int offset)
        {
            var mask = ((1L << count) - 1) << offset;
            return (data & ~mask) | (((long)value << offset) & mask);
        }

        public static bool GetBoolFromBits(long data, int offset)
        {
            return GetBits(data, 1, offset) == 1;
        }

        public static long SetBool(long data, int offset, bool value)
        {
            return SetBits(data, value ? 1 : 0, 1, offset);
        }

        /// <summary>
        /// How many of the value's 32 bits equal bit.
        /// </summary>
        public static int GetBitsCount(int value, bool bit)
        {
            var ones = System.Numerics.BitOperations.PopCount((uint)value);
            return bit ? ones : 32 - ones;
        }
    }
}
