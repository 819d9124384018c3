using System;
using System.Collections.Generic;
using Common;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Numbers the side software messages of each table window in the order they come.
    /// </summary>
    public static class DynamicMessagesIndexManager
    {
        private static readonly Dictionary<IntPtr, int> LastIndexes = new Dictionary<IntPtr, int>();

        /// <summary>
        /// The index of the next message of the table: 1 for its first message, then one more for
        /// each.
        /// </summary>
        public static int GetIndexOnTable(IntPtr tableHwnd)
        {
            lock (LastIndexes)
            {
                var index = LastIndexes.GetValue(tableHwnd) + 1;
                LastIndexes[tableHwnd] = index;
                return index;
            }
        }
    }
}
