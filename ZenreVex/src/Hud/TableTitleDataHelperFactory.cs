using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public static class TableTitleDataHelperFactory
    {
        /// <summary>
        /// The reader of the room's table titles; null for a room whose titles are not read.
        /// </summary>
        public static ITableTitleDataHelper GeTableTitleDataHelper(Rooms room)
        {
            switch (room)
            {
                case Rooms.Microgaming:
                    return new TableTitleDataHelperMPN();
                case Rooms.WinningPokerNetwork:
                    return new TableTitleDataHelperWPN();
                case Rooms.Winamax:
                    return new TableTitleDataParserWinamax();
                default:
                    return null;
            }
        }
    }
}
