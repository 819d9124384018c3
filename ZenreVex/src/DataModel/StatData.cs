/*
 * StatData accumulates the counts behind one poker stat: how often it fired (Cases) against how
 * often it could have (Opportunities), vs-hero counts, won and showdown counts, and a running mean
 * and standard deviation of action profit. It can also hold optional nested data: preflop and
 * postflop diagrams, per-period counts, per-board-group counts, next-action stats and bet sizing.
 * Update folds one checked hand into it, and AddData merges another StatData, cloning the nested
 * parts this one lacks. Nested parts stay null until a Get accessor creates them. The StatValue
 * properties turn counter pairs into ratios.
 */
using ZenreVex.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.DataView;
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// protobuf-net identifies fields by these member numbers rather than by name, so renumbering a
    /// member stops stored data from reading back into the same field.
    /// </summary>
    [ProtoContract]
    public class StatData {
        /// <summary>
        /// The stat's hit count. StatValueDouble reports it as a percentage of Opportunities.
        /// </summary>
        [ProtoMember( 1 )]
        public int Cases;
        [ProtoMember( 2 )]
        public int Opportunities;

        /// <summary>
        /// Stays null until GetPreflopDiagramData or AddData creates it, so readers must check for
        /// null or use the accessor.
        /// </summary>
        [ProtoMember( 3 )]
        public PreflopDiagramDataMemoryLight PreflopDiagramData;
        [ProtoMember( 4 )]
        public PostflopDiagramDataMemoryLight PostflopDiagramData;
        [ProtoMember( 5 )]
        public int VsHeroCases;
        [ProtoMember( 6 )]
        public int VsHeroOpps;
        /// <summary>
        /// Short date windows of cases and opps. IncrementStatByPeriod creates them, and AddData
        /// matches them by StartDate.
        /// </summary>
        [ProtoMember( 7 )]
        public List<StatDataPeriodical> StatDatasByPreriod;
        /// <summary>
        /// Holds one entry per BoardGroupId, found by a linear search.
        /// </summary>
        [ProtoMember( 8 )]
        public List<BoardGroupStatData> BoardStatDatas = null;
        /// <summary>
        /// Contains statdatas for all possible hands by each action hero had in filtered situation
        /// e.g. we are filtering hero's flop cb cases, so each items contains stat datas divided by hands but
        /// with hero action being fold, call or raise.
        /// </summary>
        [ProtoMember( 9 )]
        public NextActionStatDataSet NextActionsStatDatas = null;
        /// <summary>
        /// Update raises these three only when the hand is a case. That is why WonHandStatValue and
        /// WentToSdStatValue divide by Cases.
        /// </summary>
        [ProtoMember( 10 )]
        public int WonHandCases;
        [ProtoMember( 11 )]
        public int WentToSdCases;
        [ProtoMember( 12 )]
        public int WonHandAtSdCases;

        /// <summary>
        /// Created on demand by GetOrCreateBetSizingDataSet.
        /// </summary>
        [ProtoMember( 13 )]
        public BetSizingDataSet BetSizingDataSet;

        /// <summary>
        /// Sum of ActionProfit over case hits that have a HitedAction, whatever its type.
        /// </summary>
        [ProtoMember( 14 )]
        public float ActionProfit;
        /// <summary>
        /// Running mean of action profit. Update changes it only for case hits whose action type is
        /// not None, and AddData merges it weighted by Cases.
        /// </summary>
        [ProtoMember( 15 )]
        public float ActionProfitAverage;
        /// <summary>
        /// Standard deviation of action profit, taken as the square root of the mean squared
        /// deviation (dividing by n). It is kept up to date alongside ActionProfitAverage.
        /// </summary>
        [ProtoMember( 16 )]
        public float ActionProfitDispersion;
        /// <summary>
        /// Summed only on case hits in Update, and summed directly in AddData.
        /// </summary>
        [ProtoMember( 17 )]
        public float AmountWon { get; set; }
        #region public methods

        /// <summary>
        /// Add statData to this stat data
        /// </summary>
        /// <param name="statData"></param>
        /// <returns></returns>
        public StatData AddData( StatData statData )
        {
            this.WonHandCases += statData.WonHandCases;
            this.WentToSdCases += statData.WentToSdCases;
            this.WonHandAtSdCases += statData.WonHandAtSdCases;

            AmountWon += statData.AmountWon;

            // For each nested part, AddData takes a Clone() of statData's part when this one has
            // none, and otherwise calls the part's own AddData.
            if( statData.PreflopDiagramData != null )
            {
                if( this.PreflopDiagramData == null )
                {
                    this.PreflopDiagramData = statData.PreflopDiagramData.Clone();
                }
                else
                {
                    this.PreflopDiagramData.AddData( statData.PreflopDiagramData );
                }
            }

            if( statData.PostflopDiagramData != null )
            {
                if( this.PostflopDiagramData == null )
                {
                    this.PostflopDiagramData = statData.PostflopDiagramData.Clone();
                }
                else
                {
                    this.PostflopDiagramData.AddData( statData.PostflopDiagramData );
                }
            }

            // The combined mean weights each side by its Cases. It is skipped when both Cases are
            // zero, since 0 divided by 0 gives NaN for float.
            if( statData.Cases + this.Cases != 0 )
            {
                // Mean weighted by case counts. For example, this Cases=2 with average 10 and
                // other Cases=3 with average 20 gives (60+20)/5 = 16.
                float newActionProfitAverage = ( statData.ActionProfitAverage * statData.Cases + this.ActionProfitAverage * this.Cases ) / ( statData.Cases + this.Cases );
                ActionProfitDispersion = GetMergedActionProfitDispersion( ActionProfitDispersion, ActionProfitAverage, Cases, statData.ActionProfitDispersion, statData.ActionProfitAverage, statData.Cases, newActionProfitAverage );
                ActionProfitAverage = (float)newActionProfitAverage;
            }
            // The integer counters are summed only after the profit statistics, since those
            // statistics need the separate, pre-merge Cases.
            this.Cases += statData.Cases;
            this.Opportunities += statData.Opportunities;
            this.VsHeroCases += statData.VsHeroCases;
            this.VsHeroOpps += statData.VsHeroOpps;
            this.ActionProfit += statData.ActionProfit;
            if( statData.StatDatasByPreriod != null )
            {
                if( this.StatDatasByPreriod == null )
                {
                    this.StatDatasByPreriod = statData.StatDatasByPreriod.Select( x => x.Clone() ).ToList();
                }
                else
                {
                    // Periods are matched by exact StartDate. An incoming window with a different
                    // StartDate is appended as a clone even if it overlaps an existing one.
                    foreach( var otherStatDataByPeriod in statData.StatDatasByPreriod )
                    {
                        var sameStatData = StatDatasByPreriod.FirstOrDefault( x => x.StartDate == otherStatDataByPeriod.StartDate );
                        if( sameStatData == null )
                        {
                            StatDatasByPreriod.Add( otherStatDataByPeriod.Clone() );
                        }
                        else
                        {
                            sameStatData.AddData( otherStatDataByPeriod );
                        }
                    }
                }
            }
            if( statData.BoardStatDatas != null )
            {
                if( this.BoardStatDatas == null )
                {
                    this.BoardStatDatas = statData.BoardStatDatas.Select( x => x.Clone() ).ToList();
                }
                else
                {
                    foreach( var otherBoardStatData in statData.BoardStatDatas )
                    {
                        // Board groups are merged the same way, keyed by BoardGroupId.
                        var sameStatData = BoardStatDatas.FirstOrDefault( x => x.BoardGroupId == otherBoardStatData.BoardGroupId );
                        if( sameStatData == null ) { BoardStatDatas.Add( otherBoardStatData.Clone() ); }
                        else sameStatData.AddData( otherBoardStatData );
                    }
                }
            }
            if( statData.NextActionsStatDatas != null )
            {
                if( this.NextActionsStatDatas == null )
                {
                    this.NextActionsStatDatas = statData.NextActionsStatDatas.Clone();
                }
                else
                {
                    this.NextActionsStatDatas.AddData( statData.NextActionsStatDatas );
                }
            }
            if( statData.BetSizingDataSet != null )
            {
                if( this.BetSizingDataSet == null )
                {
                    this.BetSizingDataSet = statData.BetSizingDataSet.Clone();
                }
                else
                {
                    this.BetSizingDataSet.AddData( statData.BetSizingDataSet );
                }
            }
            // Returns this so calls can be chained.
            return this;
        }

        /// <summary>
        /// Adds only the seven integer counters. Profit, AmountWon and all nested collections are
        /// left unchanged.
        /// </summary>
        public StatData IncrementExpressionsVariables(StatData statData)
        {
            Cases += statData.Cases;
            Opportunities += statData.Opportunities;
            VsHeroCases += statData.VsHeroCases;
            VsHeroOpps += statData.VsHeroOpps;
            WonHandCases += statData.WonHandCases;
            WentToSdCases += statData.WentToSdCases;
            WonHandAtSdCases += statData.WonHandAtSdCases;
            return this;
        }

        /// <summary>
        /// Folds one checked hand into the stat. The insert flag is passed on to the diagram
        /// AddHand calls.
        /// </summary>
        public StatData Update(CheckFilterData checkData, bool insert = true)
        {
            // A hand that isn't an opportunity changes nothing, not even the period stats or the
            // counters.
            if (!checkData.HitCaseOpp.Opp) return this;

            if (checkData.HitCaseOpp.Case)
                AmountWon += (float)checkData.AmountWon;

            // With no HitedAction, the diagram, board group, next-action, bet sizing and vs-hero
            // steps are all skipped. Period stats and the counters below still run.
            if (checkData.HitedAction != null)
            {
                if (checkData.HitCaseOpp.Case)
                {
                    ActionProfit += (float)checkData.ActionProfit;
                    if (checkData.HitedAction.Type != ActionTypes.None)
                    {
                        // Cases is raised only at the end of Update, so 0 here means this is the
                        // first case. Its profit becomes the mean and the spread starts at 0.
                        if (Cases == 0)
                        {
                            ActionProfitAverage = ActionProfit;
                            ActionProfitDispersion = 0;
                        }
                        else
                        {
                            // Cases still holds the count before this hand, and the out argument
                            // writes the new mean straight into ActionProfitAverage.
                            ActionProfitDispersion = GetUpdatedActionProfitDispersion(ActionProfitDispersion, Cases, checkData.ActionProfit, ActionProfitAverage, out ActionProfitAverage);
                        }
                    }
                }

                // A preflop hand with known cards and a real action goes to the diagram when it is
                // a case. It also goes there when the hero's last action in the filter differs
                // from the hit action and the filter asks for a second diagram.
                if (checkData.IsPreflopFilter && checkData.PlayerInHand.IsCardsKnown && checkData.HitedActionType != ActionTypes.None
                    && (checkData.HitCaseOpp.Case
                        || (checkData.LastHerosActionTypeInFilter != null && checkData.LastHerosActionTypeInFilter != checkData.HitedActionType && checkData.Filter.BuildSecondDiagram)))
                {
                    // Keeps sizing ids that are cases, plus ids whose option is None or Call. The
                    // query is deferred, so Any and foreach each enumerate it.
                    var betSizingIds = checkData.BetSizingData.Where(x => x.Case || x.BetSizingOption.ActionType == ActionTypes.None || x.BetSizingOption.ActionType == ActionTypes.Call).Select(x => x.Id);

                    void AddHandToBetSizingDiagram(int betSizingId)
                    {
                        // The raise flag passed to AddHand is true only when the hit action type
                        // is Raise.
                        GetPreflopDiagramData().AddHand(checkData.PlayerInHand.PocketCards, checkData.Hand.IdInDatabase, insert, checkData.IsVsHero,
                            checkData.Hand.DatePlayed.ToDateHash(), checkData.HitedActionType == ActionTypes.Raise,
                            betSizingId
                            , checkData.ActionProfit
                            );

                    }

                    // When no sizing id qualifies, the hand is stored once under id 0. Otherwise
                    // it is stored once per id.
                    if (betSizingIds.Any())
                    {
                        foreach(var id in betSizingIds)
                        {
                            AddHandToBetSizingDiagram(id);
                        }
                    }
                    else
                    {
                        AddHandToBetSizingDiagram(0);
                    }
                }

                if( checkData.IsPreflopFilter )
                {
                    // The raise stat counts only when a raise was possible or was made. The call
                    // stat counts on every preflop opportunity with a HitedAction, case or not.
                    if( checkData.HitedAction.IsRaisePossible || checkData.HitedAction.Type == ActionTypes.Raise )
                        GetPreflopDiagramData().IncrementRaiseStat( checkData.HitedAction.Type == ActionTypes.Raise, true );
                    GetPreflopDiagramData().IncrementCallStat( checkData.HitedAction.Type == ActionTypes.Call, true );
                }
                
                // Postflop hands go to the diagram only on a Hit with known HitedGroups.
                if( checkData.IsPreflopFilter == false && checkData.HitedGroups != null && checkData.HitCaseOpp.Hit)
                {
                    // Unlike the preflop branch, only sizing ids that are cases are used here.
                    // Without any, the hand goes under id 0.
                    var ids = checkData.BetSizingData.Where(x => x.Case).Select(x => x.Id);
                    void AddHandToBoardGroupsDiagram(int betSizingId)
                    {
                        GetPostflopDiagramData().AddHand(checkData.Hand.IdInDatabase, checkData.HitedGroups, insert,
                            checkData.IsVsHero, checkData.HitedBoardGroups, checkData.Hand.DatePlayed.ToDateHash(), betSizingId,
                            checkData.ActionProfit);
                    }
                    if (ids.Any())
                    {
                        foreach (var id in ids)
                        {
                            AddHandToBoardGroupsDiagram(id);
                        }
                    }
                    else
                    {
                        AddHandToBoardGroupsDiagram(0);
                    }
                }

                // Opp is always true at this point because of the early return, so each hit board
                // group gains one opportunity per hand.
                if( checkData.HitedBoardGroups != null )
                {
                    foreach( ushort hitedBoardGroup in checkData.HitedBoardGroups )
                    {
                        // Looks up the entry whose BoardGroupId matches the hit group, passing the
                        // group id for use when none is found.
                        var boardGroupStatData = GetBoardStatDatas().GetOrCreate(x => x.BoardGroupId == hitedBoardGroup, hitedBoardGroup);
                        boardGroupStatData.Cases += checkData.HitCaseOpp.Case ? (ushort)1 : (ushort)0;
                        boardGroupStatData.Opportunites += checkData.HitCaseOpp.Opp ? (ushort)1 : (ushort)0;
                        var nextActionData = boardGroupStatData.GetNextHerosActionsStatData();
                        if( checkData.HitCaseOpp.Case )
                        {
                            boardGroupStatData.ActionProfit += checkData.ActionProfit;
                            if( checkData.NextHerosActionType.HasValue )
                            {
                                // The hero's actual next action is incremented with true and each
                                // analog type with false. The Raise analog is skipped when the
                                // next hero action could not raise.
                                nextActionData.Increment(checkData.NextHerosActionType.Value, true, true);
                                checkData.NextHerosActionType.Value.GetAnalogActionTypes().ForEach(x =>
                                {
                                    if( x != ActionTypes.Raise || checkData.NextHerosAction.IsRaisePossible )
                                        nextActionData.Increment(x, false, true);
                                });
                            }
                        }
                        
                    }
                }

                // Next-action stats are gathered only for cases with a real hit action.
                if( checkData.HitCaseOpp.Case && checkData.HitedActionType != ActionTypes.None )
                {
                    var nextActionData = GetNextActionStatDatas();
                    if( checkData.NextHerosActionType != null )
                    {
                        nextActionData.Increment( true, checkData.NextHerosActionType.Value, true, true );
                        checkData.NextHerosActionType.Value.GetAnalogActionTypes().ForEach(x =>
                        {
                            if( x != ActionTypes.Raise || checkData.NextHerosAction.IsRaisePossible )
                                nextActionData.Increment( true, x, false, true );
                        });
                    }

                    if( checkData.NextVillainsActionType != null )
                    {
                        // When the hero bet or raised and the villain's next action is Check or
                        // Bet, the villain entry takes Fold with true and Call and Raise with
                        // false.
                        if( ( checkData.HitedAction.Type == ActionTypes.Raise || checkData.HitedAction.Type == ActionTypes.Bet )
                            && ( checkData.NextVillainsActionType == ActionTypes.Check || checkData.NextVillainsActionType == ActionTypes.Bet ) )
                        {
                            nextActionData.Increment( false, ActionTypes.Fold, true, true );
                            nextActionData.Increment( false, ActionTypes.Call, false, true );
                            nextActionData.Increment( false, ActionTypes.Raise, false, true );
                        }
                        else
                        {                            
                            // Otherwise the villain's actual action is counted with true and its
                            // analogs with false, with Raise skipped when the villain could not
                            // raise.
                            nextActionData.Increment( false, checkData.NextVillainsActionType.Value, true, true );
                            checkData.NextVillainsActionType.Value.GetAnalogActionTypes().ForEach(x =>
                            {
                                if( x != ActionTypes.Raise || checkData.NextVillainsAction.IsRaisePossible )
                                    nextActionData.Increment( false, x, false, true );
                            });
                        }
                    }
                    else
                    {
                        // With no villain action recorded, the same Fold/Call/Raise pattern is
                        // applied, except when the hero's hit action was an almost all-in call.
                        if( checkData.HitedAction.Type != ActionTypes.Call || !checkData.HitedAction.IsAlmostAllin)
                        {
                            nextActionData.Increment(false, ActionTypes.Fold, true, true);
                            nextActionData.Increment(false, ActionTypes.Call, false, true);
                            nextActionData.Increment(false, ActionTypes.Raise, false, true);
                        }
                    }
                }

                // Every bet sizing entry is passed on with its own Case and Opp flags, whether or
                // not the hand is a case.
                if( checkData.BetSizingData.Count > 0 )
                {
                    foreach( var data in checkData.BetSizingData )
                    {
                        GetOrCreateBetSizingDataSet().Increment( data.Id, data.Case, data.Opp, checkData.HitedActionType, checkData.NextHerosAction, checkData.ActionProfit );
                    }
                }

                if( checkData.IsVsHero )
                {
                    IncrementVsHeroesStat( checkData.HitCaseOpp.Case, checkData.HitCaseOpp.Opp );
                }
            }

            // Period stats are skipped when DaysToKeepExtraStat is zero or negative.
            if( checkData.DaysToKeepExtraStat > 0 )
                IncrementStatByPeriod( checkData.Hand.DatePlayed, checkData.DaysToKeepExtraStat, checkData.HitCaseOpp.Case, checkData.HitCaseOpp.Opp );

            if( checkData.HitCaseOpp.Case )
            {
                WonHandCases += (ushort)(checkData.PlayerInHand.IsWinner ? 1 : 0);
                WentToSdCases += (ushort)(checkData.PlayerInHand.WentToSd ? 1 : 0);
                WonHandAtSdCases += (ushort)(checkData.PlayerInHand.IsWinner && checkData.PlayerInHand.WentToSd ? 1 : 0);
            }

            // Kept last so the profit code above sees the case count from before this hand.
            IncrementCasesAndOpps( checkData.HitCaseOpp.Case, checkData.HitCaseOpp.Opp );

            return this;
        }

        /// <summary>
        /// Incremental update for one new sample. The new mean is (average·n + x)/(n+1), and the
        /// new variance is (n·(s² + shift²) + (x − newMean)²)/(n+1). For example, n=1, average 10,
        /// s=0 and x=20 give a mean of 15, a shift of 5 and a variance of (25+25)/2 = 25, so s=5.
        /// </summary>
        private static float GetUpdatedActionProfitDispersion(double dispersion, int cases, double actionProfit, double average, out float newAverage)
        {
            newAverage = (float)(1.0 / (cases + 1.0) * (average * cases + actionProfit));
            double averageShift = newAverage - average;
            return (float)Math.Sqrt(1.0 / (cases + 1.0) * (cases * (dispersion * dispersion + averageShift * averageShift) + Math.Pow(actionProfit - newAverage, 2)));
        }

        /// <summary>
        /// Pooled deviation computed as sqrt((Σnᵢ(sᵢ²+mᵢ²) − 2M·Σnᵢmᵢ + N·M²)/N). For example,
        /// (1,10,0) merged with (1,20,0) and M=15 gives (100+400−900+450)/2 = 25, so s=5. Both
        /// counts at zero would divide by zero, which the caller's check prevents.
        /// </summary>
        private static float GetMergedActionProfitDispersion(double dispersion, double average, int cases, double otherDispersion, double otherAverage, int otherCases, double newAverage)
        {
            return (float)Math.Sqrt(1.0 / (cases + otherCases) * (Math.Pow(dispersion, 2) * cases + Math.Pow(average, 2) * cases + Math.Pow(otherDispersion, 2) * otherCases + Math.Pow(otherAverage, 2.0) * otherCases - 2.0 * newAverage * (cases * average + otherCases * otherAverage) + (cases + otherCases) * Math.Pow(newAverage, 2)));
        }

        /// <summary>
        /// Adds hand to periodical stat.
        /// </summary>
        /// <param name="datePlayed">the Date hand played.</param>
        /// <param name="daysToKeep"></param>
        /// <param name="c">1 case, 0 neither</param>
        /// <param name="o">1 opp in case, 0 otherwise</param>
        private void IncrementStatByPeriod(DateTime datePlayed, int daysToKeep, bool c, bool o)
        {
            // Hands older than daysToKeep, measured against local DateTime.Now, are not recorded.
            if ((DateTime.Now - datePlayed).TotalDays > daysToKeep) return;
            ushort datePlayedMask = datePlayed.ToDateHash();

            // A hand joins the first window whose StartDate to EndDate range, as judged by
            // IsInRange, contains its mask.
            var existingStatData = GetAcceptingStatDataPeriodical(datePlayedMask);
            if(existingStatData != null)
            {
                existingStatData.Cases += c ? (ushort)1 : (ushort)0;
                existingStatData.Opps += o ? (ushort)1 : (ushort)0;
                // This returns early, so obsolete windows are pruned only when a new window is
                // created.
                return;
            }
            else
            {
                // A new window starts at the hand's mask and ends IncrementDays(2) later when
                // daysToKeep is at most 7, and IncrementDays(5) later otherwise. For example,
                // daysToKeep 30 gives 5.
                var statData = new StatDataPeriodical()
                {
                    Cases = c ? (ushort)1 : (ushort)0,
                    Opps = o ? (ushort)1 : (ushort)0,
                    StartDate = datePlayedMask,
                    EndDate = datePlayedMask.IncrementDays((ushort)(daysToKeep <= 7  ? 2 : 5))
                };
            
                GetStatDatasByPeriod().Add(statData);
            }
            RemoveObsoleteStatDataPeriodicals(daysToKeep);
        }

        /// <summary>
        /// Removes obsolite StatDataPeriodical.
        /// </summary>
        /// <param name="daysToKeep"></param>
        private void RemoveObsoleteStatDataPeriodicals(int daysToKeep)
        {
            var now = DateTime.Now;
            // Drops windows whose EndDate is more than daysToKeep days before now.
            GetStatDatasByPeriod().RemoveAll(x => (now - x.EndDate.ToDateTime()).TotalDays > daysToKeep );
        }

        /// <summary>
        /// Gets accepting statDat for given datePlayedMask.
        /// </summary>
        /// <param name="datePlayedMask">the date hash of hand to be added to stat, e.g. week.</param>
        /// <returns>accepting stat data or null if no one is accepting. reture fist that found</returns>
        private StatDataPeriodical GetAcceptingStatDataPeriodical(int datePlayedMask)
        {
            return GetStatDatasByPeriod().FirstOrDefault(x => Common.IntervalExtensions.IsInRange(datePlayedMask, x.StartDate, x.EndDate));
        }

        /// <summary>
        /// Adds cases and opps to the stat of the board group with given groupId.
        /// </summary>
        /// <param name="groupId">the board group id</param>
        /// <param name="cases">number of cases hand accepted</param>
        /// <param name="opp">number of opps hand accepted</param>
        private void IncrementPostflopStat( byte groupId, int cases, int opp )
        {
            // The update is skipped once Opportunites + opp would reach short.MaxValue (32767). At
            // 32766 with opp 1, nothing is added.
            var boardGroupStatData = GetBoardStatDatas().GetOrCreate( x => x.BoardGroupId == groupId, groupId );
            if( boardGroupStatData.Opportunites + opp < short.MaxValue )
            {
                boardGroupStatData.Cases += (ushort)cases;
                boardGroupStatData.Opportunites += (ushort)opp;
            }
        }

        private void IncrementCasesAndOpps( bool caseAccepted, bool oppAccepted )
        {
            Cases += caseAccepted ? 1 : 0;
            Opportunities += oppAccepted ? 1 : 0;
        }

        private void IncrementVsHeroesStat( bool caseAccepted, bool oppAccepted )
        {
            VsHeroCases += (ushort)( caseAccepted ? 1 : 0 );
            VsHeroOpps += (ushort)( oppAccepted ? 1 : 0 );
        }

        /// <summary>
        /// True only when both main counters are zero. Vs-hero and nested data are not checked.
        /// </summary>
        public bool IsEmpty()
        {
            return this.Cases == 0 && this.Opportunities == 0;
        }

        public bool IsDiagramDataEmpty()
        {
            // A diagram that is null counts as empty.
            return ( PreflopDiagramData == null || PreflopDiagramData.IsEmpty() ) && ( PostflopDiagramData == null || PostflopDiagramData.IsEmpty() );
        }

        public IEnumerable<int> GetUngroupedHands()
        {
            return new List<int>();
        }

        public PreflopDiagramDataMemoryLight GetPreflopDiagramData()
        {
            if( PreflopDiagramData == null ) { PreflopDiagramData = new PreflopDiagramDataMemoryLight(); }
            return PreflopDiagramData;
        }

        public PostflopDiagramDataMemoryLight GetPostflopDiagramData()
        {
            if( PostflopDiagramData == null ) { PostflopDiagramData = new PostflopDiagramDataMemoryLight(); }
            return PostflopDiagramData;
        }

        public double? StatValueDouble()
        {
            // Returns the percentage, or null when there are no opportunities. For example, Cases
            // 3 over Opportunities 12 gives 25.0.
            return Opportunities > 0 ? (double) Cases / this.Opportunities * 100.0 : (double?) null;
        }

        public StatValue StatValue => StatValueHelper.GetStatValue(Cases, Opportunities);

        /// <summary>
        /// Denominators differ between these: won and went-to-showdown divide by Cases, while
        /// won-at-showdown divides by WentToSdCases.
        /// </summary>
        public StatValue WonHandStatValue => StatValueHelper.GetStatValue(WonHandCases, Cases);

        public StatValue WentToSdStatValue => StatValueHelper.GetStatValue(WentToSdCases, Cases);

        public StatValue WonAtSdStatValue => StatValueHelper.GetStatValue(WonHandAtSdCases, WentToSdCases);

        public StatValue VsHeroStatValue => StatValueHelper.GetStatValue(VsHeroCases, VsHeroOpps);

        public int AvailableHandsCount()
        {
             return 0;
        }

        public List<StatDataPeriodical> GetStatDatasByPeriod()
        {
            // This accessor and the two below create an empty container on first use, so callers
            // never get null from them.
            if( this.StatDatasByPreriod == null ) { this.StatDatasByPreriod = new List<StatDataPeriodical>(); }
            return this.StatDatasByPreriod;
        }

        public List<BoardGroupStatData> GetBoardStatDatas()
        {
            if( this.BoardStatDatas == null )
            {
                this.BoardStatDatas = new List<BoardGroupStatData>();
            }
            return this.BoardStatDatas;
        }

        /// <summary>
        /// Gets <see cref="NextActionStatDataSet"/> of this stat, creates new if not existed.
        /// </summary>
        /// <returns></returns>
        public NextActionStatDataSet GetNextActionStatDatas()
        {
            if( NextActionsStatDatas == null ) { NextActionsStatDatas = new NextActionStatDataSet(); }
            return NextActionsStatDatas;
        }

        /// <summary>
        /// Totals over all periodical windows, filled by GetPeriodicalStatData.
        /// </summary>
        public struct StatDatePreiodicalResult
        {
            public int Days;
            public int Cases;
            public int Opps;
            public ushort LatestDateMask;
        }

        /// <summary>
        /// Gets result of averages calculations.
        /// </summary>
        /// <returns>result of averages calculations </returns>
        public StatDatePreiodicalResult GetPeriodicalStatData()
        {
            StatDatePreiodicalResult result = new StatDatePreiodicalResult();
            // With no periods, the result is all zeros.
            if (StatDatasByPreriod == null) return default(StatDatePreiodicalResult);
            foreach (var period in StatDatasByPreriod)
            {
                result.Cases += period.Cases;
                result.Opps += period.Opps;

                // Days sums each window's length in whole days, with fractions truncated.
                result.Days += (int)(period.EndDate.ToDateTime() - period.StartDate.ToDateTime()).TotalDays;
                // A value of 0 means unset. After the loop, LatestDateMask holds the smallest
                // StartDate among the periods.
                if (result.LatestDateMask > period.StartDate || result.LatestDateMask == 0)
                {
                    result.LatestDateMask = period.StartDate;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets <see cref="BoardGroupStatData"/> for group with id <paramref name="boardGroupId"/>.
        /// </summary>
        /// <param name="boardGroupId">the group id</param>
        /// <returns><see cref="BoardGroupStatData"/> with group id <paramref name="boardGroupId"/>, or null if nothing found</returns>
        public BoardGroupStatData GetBoardGroupStatData(int boardGroupId)
        {
            // Returns null when there is no board data at all or no entry for the id.
            if (BoardStatDatas == null) return null;
            return BoardStatDatas.FirstOrDefault(x => x.BoardGroupId == boardGroupId);
        }

        /// <summary>
        /// Gets <see cref="BetSizingDataSet"/> if exists, creates one otherwise.
        /// </summary>
        /// <returns>created or existing <see cref="BetSizingDataSet"/></returns>
        public BetSizingDataSet GetOrCreateBetSizingDataSet()
        {
            // Lazily creates the set so Update can always increment it.
            if( BetSizingDataSet == null )
                BetSizingDataSet = new BetSizingDataSet();
            return BetSizingDataSet;
        }

        public PostflopDiagramDataProxy GetPostlopDiagramDataProxy( Filter filter, Func<PostflopCellHandData, bool> handFilter = null, bool toSort = true )
        {
            // Returns null when there is no postflop data or the filter selects no postflop
            // groups. Otherwise it links the proxy back to this stat through StatData.
            if( PostflopDiagramData != null && filter.GetPostflopGroupsIds().Count > 0 )
            {
                var result = PostflopDiagramData.GetDataForGroups( filter.GetPostflopGroupsIds(), handFilter, toSort );
                result.StatData = this;
                return result;
            }
            return null;
        }

        #endregion public methods
    }
}
