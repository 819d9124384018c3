// SKELETON
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public static class RequiredStatsHelper
    {
        public static RequiredStats GetBlindsVsStealSbStat(ActionTypes actionType)
        {
            return actionType == ActionTypes.Fold ? RequiredStats.FoldToStealSBvsBTN : actionType == ActionTypes.Call ? RequiredStats.CallToStealSBvsBTN : RequiredStats.RaiseToStealSBvsBTN;
        }

        public static RequiredStats GetBlindsVsStealBbStat(ActionTypes actionType)
        {
            return actionType == ActionTypes.Fold ? RequiredStats.FoldToStealBBvsBTN : actionType == ActionTypes.Call ? RequiredStats.CallToStealBBvsBTN : RequiredStats.RaiseToStealBBvsBTN;
        }
    }
}
