using System;

namespace ZenreVex.Poker
{
    public static class EnumHelper
    {
        /// <summary>
        /// Returns every value that T declares, sorted by its underlying number.
        /// </summary>
        public static T[] GetValues<T>() where T : struct, Enum
        {
            return Enum.GetValues<T>();
        }
    }
}
