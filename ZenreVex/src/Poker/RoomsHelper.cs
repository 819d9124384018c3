using System.Collections.Generic;
using System.Linq;
using ZenreVex.Common;

namespace ZenreVex.Poker
{
    public static class RoomsHelper
    {
        public static readonly List<Rooms> AllRooms = EnumHelper.GetValues<Rooms>().ToList();

        public static int RoomsCount => AllRooms.Count;

        /// <summary>
        /// The room's Abbreviation attribute, e.g. "PS", or its identifier when it has none.
        /// </summary>
        public static string ToAbbreviation(this Rooms room)
        {
            return EnumExtensions.ToAbbreviation(room);
        }

        public static bool IsRoomAbbreviation(string abbreviation)
        {
            return AllRooms.Any(x => x.ToAbbreviation() == abbreviation);
        }

        /// <summary>
        /// The room with this abbreviation; Unrecognized when none has it.
        /// </summary>
        public static Rooms RoomFromAbbreviation(string abbreviation)
        {
            return AllRooms.FirstOrDefault(x => x.ToAbbreviation() == abbreviation);
        }
    }
}
