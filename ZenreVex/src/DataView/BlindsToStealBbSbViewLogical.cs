/*
 * Works out a combined blinds-versus-steal value for one statistics cell, using the players in the
 * small and big blind of the current hand, and records the smaller of their opportunity counts.
 * Update keeps the data and context, then finds each blind's statistics: it reuses the viewed
 * player's own data when that player sits in the blind, and otherwise reads them from psdCache. It
 * then takes the SB and BB stats for the cell's action type and combines them with CalculateFold,
 * CalculateCall or CalculateRaise.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.DataModel;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public partial class BlindsToStealBbSbViewLogical : FrameworkElementLogical
    {
        private Database.PsdCache psdCache;

        public FontOptions Font;
        public FontOptions VsHeroFont;
        public string StatValueString;
        public bool ShowOpportunities;
        public int Opportunities;
        public FontOptions OpportunitiesFontOptions;
        public bool ShowVsHeroStatValue;
        public bool SubstituteByVsHero;
        public bool ShowVsHeroOpportunities;
        public string StatValueStringVsHero;
        public int OpportunitiesVsHero;

        private StatisticsViewData data;
        private StatisticsViewContext context;

        private double Opacity;
        private double vsHeroOpacity;

        public void Update(BlindsVsStealCellContent cellContent, StatisticsViewData data, StatisticsViewContext context)
        {
            this.data = data;
            this.context = context;

            // A hand is a precondition, because both blinds are looked up in it.
            if (data.CurrentHand == null)
            {
                throw new InvalidOperationException("CurrentHand can't be null");
            }

            NicknameRoom? sbNickname = data.CurrentHand.GetPlayer(Positions.SB)?.Nickname.ToNicknameRoom(data.CurrentHand.Room);
            NicknameRoom? bbNickname = data.CurrentHand.GetPlayer(Positions.BB)?.Nickname.ToNicknameRoom(data.CurrentHand.Room);

            // If either blind seat has no player, the method returns here, and Opportunities keeps
            // the value from the previous call.
            if (!sbNickname.HasValue || !bbNickname.HasValue)
            {
                return;
            }
            
            PlayersStatisticsData sbPsd;
            // When the blind is the viewed player, the statistics already in data are used and the
            // cache is not queried.
            if (sbNickname == data.Player)
            {
                sbPsd = data.Psd;
            }
            else
            {
                sbPsd = psdCache.GetPsd(sbNickname.Value);
            }

            PlayersStatisticsData bbPsd;
            if (bbNickname == data.Player)
            {
                bbPsd = data.Psd;
            }
            else
            {
                bbPsd = psdCache.GetPsd(bbNickname.Value);
            }

            var sbStatData = sbPsd.GetGameTypeData(data.GameTypeOption.Id).GetRequiredStatData(RequiredStatsHelper.GetBlindsVsStealSbStat(cellContent.ActionType));
            var bbStatData = bbPsd.GetGameTypeData(data.GameTypeOption.Id).GetRequiredStatData(RequiredStatsHelper.GetBlindsVsStealBbStat(cellContent.ActionType));

            var sbGd = sbPsd.GetGameTypeData(data.GameTypeOption.Id);
            var bbGd = bbPsd.GetGameTypeData(data.GameTypeOption.Id);

            Double? statValue = null;
            if (cellContent.ActionType == ActionTypes.Fold)
            {
                statValue = CalculateFold(bbStatData?.StatValue?.Value, sbStatData?.StatValue?.Value);
            }
            else if (cellContent.ActionType == ActionTypes.Call)
            {
                // Call combines each blind's fold-to-steal against the button with that blind's
                // stat for the call action.
                statValue = CalculateCall(bbGd?.GetRequiredStatData(RequiredStats.FoldToStealBBvsBTN)?.StatValue?.Value, 
                    sbGd?.GetRequiredStatData(RequiredStats.FoldToStealSBvsBTN)?.StatValue?.Value,
                    bbStatData?.StatValue?.Value, sbStatData?.StatValue?.Value);
            }
            else if (cellContent.ActionType == ActionTypes.Raise)
            {
                statValue = CalculateRaise(bbStatData?.StatValue?.Value, sbStatData?.StatValue?.Value);
            }

            if (statValue != null)
            {
                // The count is limited by the blind with fewer samples: with SB 40 and BB 25, it
                // is 25.
                Opportunities = Math.Min(sbStatData.Opportunities, bbStatData.Opportunities);
            }
        }
    }
}
