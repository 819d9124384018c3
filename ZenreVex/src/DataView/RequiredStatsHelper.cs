using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The required stats behind a blinds-versus-steal cell.
    /// </summary>
    public static class RequiredStatsHelper
    {
        /// <summary>
        /// The small blind's answer to a steal from the button by the action; 0, no stat, for an
        /// action other than fold, call or raise.
        /// </summary>
        public static RequiredStats GetBlindsVsStealSbStat(ActionTypes actionType)
        {
            switch (actionType)
            {
                case ActionTypes.Fold: return RequiredStats.FoldToStealSBvsBTN;
                case ActionTypes.Call: return RequiredStats.CallToStealSBvsBTN;
                case ActionTypes.Raise: return RequiredStats.RaiseToStealSBvsBTN;
                default: return 0;
            }
        }

        /// <summary>
        /// The big blind's answer to a steal from the button by the action; 0, no stat, for an
        /// action other than fold, call or raise.
        /// </summary>
        public static RequiredStats GetBlindsVsStealBbStat(ActionTypes actionType)
        {
            switch (actionType)
            {
                case ActionTypes.Fold: return RequiredStats.FoldToStealBBvsBTN;
                case ActionTypes.Call: return RequiredStats.CallToStealBBvsBTN;
                case ActionTypes.Raise: return RequiredStats.RaiseToStealBBvsBTN;
                default: return 0;
            }
        }
    }
}
