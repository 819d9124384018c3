using System;

namespace ZenreVex.Poker
{
    public static class IdHelper
    {
        /// <summary>
        /// A random id above zero, zero being the id of an entity not stored yet.
        /// </summary>
        public static int GenerateUniqueId()
        {
            return Random.Shared.Next(1, int.MaxValue);
        }
    }
}
