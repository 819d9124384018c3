using Common;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The number of the player's hands in the database, shortened when big ("12k").
    /// </summary>
    public class HandsCounterViewLogical : TextBlockLogical
    {
        public HandsCounterViewLogical(HandsCounterCellContent content, NicknameRoom player, StatisticsViewContext context)
        {
            var psd = Workflow.Get<PsdCache>()?.GetPsd(player);
            Text = BigNumberHelper.GetFormatted(psd?.TotalHandsCount ?? 0);
        }
    }
}
