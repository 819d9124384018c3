/*
 * Shows a cash win rate as AmountWon times 100 divided by HandsCount for the selected game type,
 * rounded to one decimal and coloured by sign, or "--" when no data exists.
 */
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Text cell that adds a tooltip naming the unit as bb/100.
    /// </summary>
    public class CashWinRateViewLogical : TextCellContentViewLogical
    {
        public string PositiveColor;
        public string NegativeColor;

        const double IndicatorThreshold = 10;

        public CashWinRateViewLogical(CashWinRateCellContent content, StatisticsViewData data, StatisticsViewContext context)
            : base(content, data, context)
        {
            PositiveColor = content.PositiveColor;
            NegativeColor = content.NegativeColor;
            var gameTypeData = data.Psd?.GetGameTypeData(data.GameTypeOption.Id);
            // Missing statistics or zero hands show "--" and skip the division.
            if (gameTypeData == null || gameTypeData.HandsCount == 0)
            {
                Text = "--";
                return;
            }
            // For example, AmountWon 12 over 400 hands gives 12 * 100 / 400 = 3.
            var winRate = gameTypeData.AmountWon * 100 / gameTypeData.HandsCount;
            Text = System.Math.Round(winRate, 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Zero counts as positive, and a null colour keeps the current foreground.
            FontOptions.Foreground = (winRate >= 0 ? PositiveColor : NegativeColor) ?? FontOptions.Foreground;
        }

        /// <summary>
        /// Sets the tooltip on the root element built by the base class.
        /// </summary>
        public override System.Windows.FrameworkElement GetRootView()
        {
            var root = base.GetRootView();
            root.ToolTip = "Cash Win Rate (bb/100)";
            return root;
        }
    }
}
