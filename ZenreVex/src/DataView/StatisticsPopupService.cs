using Common;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public static class StatisticsPopupService
    {
        /// <summary>
        /// Opens the main popup of the player through the IStatisticsPopupService registered in
        /// Workflow; psd, when given, is the player's data already at hand.
        /// </summary>
        public static void ShowMainPopup(string nickname, Rooms room, GameTypeOption gameTypeOption, StatisticsViewContext context, PlayersStatisticsData psd = null)
        {
            Workflow.Get<IStatisticsPopupService>().ShowMainPopup(nickname, room, gameTypeOption, context, psd);
        }
    }
}
