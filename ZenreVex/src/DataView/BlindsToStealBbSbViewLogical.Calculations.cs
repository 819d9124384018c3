namespace ZenreVex.DataView
{
    /// <summary>
    /// How both blinds together answer a steal, from each blind's stat in percent; null when a
    /// stat needed is unknown.
    /// </summary>
    public partial class BlindsToStealBbSbViewLogical
    {
        /// <summary>Both blinds fold: SB folds, then BB folds.</summary>
        private static double? CalculateFold(double? bbFold, double? sbFold)
        {
            if (bbFold == null || sbFold == null)
                return null;
            return sbFold.Value / 100 * (bbFold.Value / 100) * 100;
        }

        /// <summary>
        /// The steal is called and not raised: SB calls, or SB folds and BB calls.
        /// </summary>
        private static double? CalculateCall(double? bbFold, double? sbFold, double? bbCall, double? sbCall)
        {
            if (sbFold == null || bbCall == null || sbCall == null)
                return null;
            return (sbCall.Value / 100 + sbFold.Value / 100 * (bbCall.Value / 100)) * 100;
        }

        /// <summary>At least one of the blinds raises.</summary>
        private static double? CalculateRaise(double? bbRaise, double? sbRaise)
        {
            if (bbRaise == null || sbRaise == null)
                return null;
            return (1 - (1 - sbRaise.Value / 100) * (1 - bbRaise.Value / 100)) * 100;
        }
    }
}
