/*
 * Takes the part of a table name before its first underscore and returns the room for that
 * abbreviation, or null for a null name, no underscore, or an unknown prefix.
 */
using System;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public class PlanetConverterHelper
    {
        public static Rooms? ReadRoomConvertedFrom(string tableName)
        {
            if (tableName == null) return null;

            int pos = tableName.IndexOf('_');
            if (pos == -1) return null;

            var roomStr = tableName.Substring(0, pos);
            if (RoomsHelper.IsRoomAbbreviation(roomStr))
                return RoomsHelper.RoomFromAbbreviation(roomStr);
            return null;
        }
    }
}
