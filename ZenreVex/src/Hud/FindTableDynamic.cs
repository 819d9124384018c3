using System;
using System.Linq;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Finds the table windows among the windows open now, by their class and title.
    /// </summary>
    public class FindTableDynamic : IFindTable
    {
        /// <summary>
        /// Pacific and PartyPoker share a class; the first of them listed is taken.
        /// </summary>
        public Rooms GetRoom(IntPtr tableHwnd)
        {
            var className = WinApiHelper.GetWindowClassName(tableHwnd);
            return RoomsHelper.AllRooms.FirstOrDefault(x => x != Rooms.Unrecognized && x.GetAttribute<ClassNameAttribute>()?.ClassName == className);
        }

        public string GetTableTitle(IntPtr tableHwnd)
        {
            return WinApiHelper.GetWindowTitle(tableHwnd);
        }

        public IntPtr FindTable(Rooms room, string tableName)
        {
            var className = room.GetAttribute<ClassNameAttribute>()?.ClassName;
            if (className == null || string.IsNullOrWhiteSpace(tableName))
                return IntPtr.Zero;

            return WinApiHelper.GetTopLevelWindows().FirstOrDefault(x =>
                WinApiHelper.GetWindowClassName(x) == className && WinApiHelper.GetWindowTitle(x).Contains(tableName));
        }
    }
}
