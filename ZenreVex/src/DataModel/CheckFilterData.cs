using System.Collections.Generic;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// The result of checking one player's hand against one filter, which StatData.Update adds to
    /// the filter's stat.
    /// </summary>
    public class CheckFilterData
    {
        public Hand Hand;
        public PlayerInHand PlayerInHand;
        public Filter Filter;
        public HitCaseOpp HitCaseOpp = new HitCaseOpp();
        public bool IsPreflopFilter;
        public bool IsVsHero;

        /// <summary>
        /// The player's action at the filter's hit point; null when the hand did not get there.
        /// </summary>
        public ActionInHand HitedAction;
        /// <summary>
        /// The type of the player's last action required by the filter; null when there is none.
        /// </summary>
        public ActionTypes? LastHerosActionTypeInFilter;
        public ActionInHand NextHerosAction;
        public ActionInHand NextVillainsAction;

        public double AmountWon;
        public double ActionProfit;

        /// <summary>
        /// Ids of the filter's postflop diagram groups the hand hit; null when not checked.
        /// </summary>
        public List<int> HitedGroups;
        /// <summary>
        /// Ids of the board groups the hand's board belongs to; null when not checked.
        /// </summary>
        public List<int> HitedBoardGroups;
        public List<BetSizingCheckData> BetSizingData = new List<BetSizingCheckData>();

        /// <summary>
        /// Days the stat is also kept by period; zero or less keeps no periods.
        /// </summary>
        public int DaysToKeepExtraStat;

        public ActionTypes HitedActionType => HitedAction?.Type ?? ActionTypes.None;
        public ActionTypes? NextHerosActionType => NextHerosAction?.Type;
        public ActionTypes? NextVillainsActionType => NextVillainsAction?.Type;
    }
}
