using System.Linq;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Tells whether a window title has the form of the room's table titles, so that its reader
    /// can take it apart.
    /// </summary>
    public class VerifyTableTitle
    {
        private readonly Rooms _room;

        public VerifyTableTitle(Rooms room)
        {
            _room = room;
        }

        /// <summary>
        /// Microgaming titles hold at least two '-' ("Table 3P-0064132068-NL Hold`em Name-$0.01"),
        /// Winning titles a game in brackets ("Nickelodeon [NL] Cap (6 Max)"), Winamax titles a
        /// '/' ("GuerreTable6-3039347/Hold`em Nolimit/Winamax.fr"); for other rooms any title that
        /// is not blank will do.
        /// </summary>
        public bool Verify(string tableTitle)
        {
            if (string.IsNullOrWhiteSpace(tableTitle))
                return false;

            switch (_room)
            {
                case Rooms.Microgaming:
                    return tableTitle.Count(x => x == '-') >= 2;
                case Rooms.WinningPokerNetwork:
                    return tableTitle.Contains('[') && tableTitle.Contains(']');
                case Rooms.Winamax:
                    return tableTitle.Contains('/');
                default:
                    return true;
            }
        }
    }
}
