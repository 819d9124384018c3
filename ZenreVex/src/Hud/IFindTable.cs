using System;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Finds the poker client's table windows and tells what they are.
    /// </summary>
    public interface IFindTable
    {
        /// <summary>
        /// The room whose table windows have the window's class; Unrecognized when none has.
        /// </summary>
        Rooms GetRoom(IntPtr tableHwnd);

        string GetTableTitle(IntPtr tableHwnd);

        /// <summary>
        /// The table window of the room whose title holds the table name; zero when there is
        /// none.
        /// </summary>
        IntPtr FindTable(Rooms room, string tableName);
    }
}
