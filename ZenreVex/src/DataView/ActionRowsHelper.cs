using System.Linq;
using PokerTexts = ZenreVex.Properties.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Spells out action stamps, one letter per action: B bet, X check, C call, R raise, F fold.
    /// </summary>
    public static class ActionRowsHelper
    {
        /// <summary>
        /// "XCF" becomes "Check - Call - Fold"; a letter that is no action is kept as it is.
        /// </summary>
        public static string ActionStampToFullActionsString(string stamp)
        {
            return string.Join(" - ", stamp.Select(ActionName));
        }

        private static string ActionName(char letter)
        {
            switch (letter)
            {
                case 'B': return PokerTexts.Bet;
                case 'X': return PokerTexts.Check;
                case 'C': return PokerTexts.Call;
                case 'R': return PokerTexts.Raise;
                case 'F': return PokerTexts.Fold;
                default: return letter.ToString();
            }
        }
    }
}
