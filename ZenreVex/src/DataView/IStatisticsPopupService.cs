using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Opens the statistics popups; the application registers one in Workflow.
    /// </summary>
    public interface IStatisticsPopupService
    {
        void ShowMainPopup(string nickname, Rooms room, GameTypeOption gameTypeOption, StatisticsViewContext context, PlayersStatisticsData psd);
    }
}
