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
