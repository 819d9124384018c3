using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Common.ObjectCopier;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.FilterEditor;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.PopupHudEditor;
using Xunit;
using Range = ZenreVex.Common.Range;

namespace CalsaLia.Tests
{
    public class StatsMatcherTests
    {
        /// <summary>
        /// Each call builds a new repository over the same filter directory, so a fresh one reads
        /// back what was saved.
        /// </summary>
        private static Repository<Filter> NewRepository()
        {
            return new Repository<Filter>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<Filter>(), PathsProvider.GetExtension<Filter>(), PathsProvider.BinDirectory);
        }

        /// <summary>
        /// Returns null when the player has no stat data at all, or none for the filter.
        /// </summary>
        private static StatData Stat(NicknameRoom player, int filterId)
        {
            return new PsdCache().GetPsd(player)?.FilterStatDatas.Values.SingleOrDefault(x => x.FilterId == filterId)?.StatData;
        }

        // The hands: in pacific_cash.txt Bob opens the button to 3 bb and Hero, in the big blind
        // with AhKd, calls and check-raises a 2h7dKc flop to 1.14 pots; pacific_filter_hands.txt
        // has the same with a 6 bb open and with Hero on 7c2d. In wpn_cash.txt player3 opens the
        // button to 3 bb and hero, in the big blind with AhKd, calls and check-calls a Jc5h2d flop.
        [Fact]
        public void AFilterMadeInTheEditorItsMassCloneAndAnExpressionOverItCountTheHandsTheyDescribe()
        {
            using var dir = new TempDirectory();
            using var db = new TestDatabase();
            Workflow.RegisterInstance(NewRepository());
            Workflow.RegisterInstance(new Factory<Filter>(new ObjectCopierProto(), false));

            // The filter: a button open of 2.5 to 3.5 bb called by the player out of position to
            // everyone, then on the flop a check, a villain bet and a player raise. AhKd is the
            // only preflop hand, the flop must give top pair, and a postflop raise is sized at 1
            // to 1.5 pots.
            var editor = new FilterViewModel(new Filter { Id = 21, Name = "BB calls BTN open, check-raises" });
            var preflop = editor.ActionTab.PreflopOptions.ActionRows[0];
            preflop.AddNewActionCommand.Execute(FilterActionTypes.VillainRaises);
            preflop.AddNewActionCommand.Execute(FilterActionTypes.PlayerCalls);
            var open = preflop.Actions[0];
            // All positions are cleared first so that the open counts from the button only.
            open.Positions.UncheckAllCommand.Execute(null);
            open.Positions.IsBTN = true;
            open.BetSizeRange.Left = 2.5;
            open.BetSizeRange.Right = 3.5;
            preflop.Actions[1].IsOutOfPositionToEveryone = true;
            var flop = editor.ActionTab.FlopOptions.ActionRows[0];
            flop.AddNewActionCommand.Execute(FilterActionTypes.PlayerChecks);
            flop.AddNewActionCommand.Execute(FilterActionTypes.VillainBets);
            flop.AddNewActionCommand.Execute(FilterActionTypes.PlayerRaises);
            // One cell per starting hand, all off, then only AhKd's cell is turned on.
            editor.PreflopTab.PreflopRange = new bool[169];
            editor.PreflopTab.PreflopRange[new PocketCards("AhKd".GetCards()).GetPreflopCellNmb()] = true;
            editor.HandStrengthTab.ExpressionPanelPanel.Cards.Last().GetAllCells().Single().FlopHandValues.Single(x => x.Value == HandValues.TopPair).IsChecked = true;
            editor.BetSizing.BetSizingOptions.OnAddNewItemExecute();
            var sizing = editor.BetSizing.BetSizingOptions.Items[0];
            sizing.ActionType = ActionTypes.Raise;
            sizing.HandStage = HandStage.Postflop;
            sizing.ToPot = true;
            sizing.AmountToXRange.Left = 1;
            sizing.AmountToXRange.Right = 1.5;
            editor.SaveCommand.Execute(null);

            // Read back from disk so the asserts check what the save stored.
            var repository = NewRepository().Load();
            // Ranges left at their defaults, 0 to infinity among them, store no parameter.
            Assert.Equal(new[] { ActionParameters.AmountInBBLeft, ActionParameters.AmountInBBRight }, repository.GetById(21).GetAllActions().First().Pars.Keys.OrderBy(x => x));
            Workflow.RegisterInstance(repository);
            // The clone is made with an effective stack of 80 to 200 bb among the players who put
            // money in, and with 2 to 10 players.
            var clone = new MassCloneHelper().CloneFilter(repository.GetById(21), new MassCloneDialogResult
            {
                CloneByParameters = true,
                EffStackOnFirstActionRange = new Range(80, 200),
                IsEffStackAmongVpiped = true,
                IsStacksizeInBB = true,
                PlayersCount = new Range(2, 10)
            });
            // The hands are imported only after both filters exist.
            TestDatabase.ImportAndBuild("pacific_cash.txt", "pacific_filter_hands.txt", "wpn_cash.txt");

            var pacificHero = "Hero".ToNicknameRoom(Rooms.Pacific);
            var wpnHero = "hero".ToNicknameRoom(Rooms.WinningPokerNetwork);
            var pacific = Stat(pacificHero, 21);
            // Only the pacific_cash.txt hand counts: a 3 bb open, AhKd making top pair, and a
            // check-raise of 1.14 pots. The other file's 6 bb open and its 7c2d fall outside the
            // filter.
            Assert.Equal((1, 1), (pacific.Opportunities, pacific.Cases));
            var sizingId = repository.GetById(21).GetBetSizingOptions().Single().IdShort;
            // A saved sizing gets a nonzero short id, which keys its item in the bet sizing data.
            Assert.NotEqual(0, sizingId);
            Assert.Equal((1, 1), (pacific.BetSizingDataSet.Items.Single(x => x.Id == sizingId).Opps, pacific.BetSizingDataSet.Items.Single().Cases));
            var wpn = Stat(wpnHero, 21);
            // Hero in wpn_cash.txt meets the spot but check-calls, which gives one opportunity and
            // no case.
            Assert.Equal((1, 0), (wpn.Opportunities, wpn.Cases));
            Assert.Equal((1, 0), (wpn.BetSizingDataSet.Items.Single().Opps, wpn.BetSizingDataSet.Items.Single().Cases));
            // Bob opens rather than calls, so he gets no stat data for the filter.
            Assert.Null(Stat("Bob".ToNicknameRoom(Rooms.Pacific), 21));
            Assert.Equal((1, 1), (Stat(pacificHero, clone.Id).Opportunities, Stat(pacificHero, clone.Id).Cases));
            // The clone counts the pacific hand but gives the wpn hero no stat data at all.
            Assert.Null(Stat(wpnHero, clone.Id));

            // Value is the case rate in percent: 1 of 1 is 100, and the clone's 1 opportunity
            // makes 101.
            var expression = new ExpressionStat(StatisticalExpression.ParseNames("Value(BB calls BTN open, check-raises) + Opps(" + clone.Name + ")")).Expression;
            var psd = new PsdCache().GetPsd(pacificHero);
            Assert.Equal(101d, ExpressionHelper.TryEvaluate(expression, psd.GetGameTypeStatData(psd.FilterStatDatas.Values.First().GameTypeId)));
        }

        // Pacific hand (pacific_cash.txt): Alice (CO) folds, Bob (BTN, $12.50) raises to $0.30,
        // Carol (SB) folds, Hero (BB, $10, AhKd) calls; flop 2h7dKc: Hero checks, Bob bets $0.40,
        // Hero raises to $1.20, Bob calls; turn 9s: Hero bets, Bob folds.
        private static Hand PacificHand() => Hand.FromHandHistory(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "pacific_cash.txt")));

        /// <summary>The player's check data of the filter; null when the hand is no opportunity.</summary>
        private static CheckFilterData Check(Hand hand, Filter filter, string nickname)
        {
            // Only this one filter is checked, with no filter groups.
            return new BuildStatsDataHelper().GetBuildStatsHandData(hand, new FilterGroupProxy[0], new[] { new FilterCheckProxy { BaseFilter = filter } })
                .PlayerDatas.Single(x => x.Player.Nickname == nickname).FilterDatas.GetValue(filter.Id);
        }

        /// <summary>The player's first action on the street, of any type, with the parameter.</summary>
        private static Filter PlayersFirstAction(Streets street, ActionParameters par, double value)
        {
            // A None action marked true matches the player's first action of any type. The value
            // is the parameter's bound, and the tests pass 1 for a flag.
            var filter = new Filter { Id = 1 };
            filter.GetOrCreateStreetOptions(street).CreateActionRow().Actions.Add(new ActionInFilter(ActionTypes.None, true) { Pars = { [par] = value } });
            return filter;
        }

        [Theory]
        [InlineData(ActionParameters.IsInPositionToEveryone, "Bob", true)]
        [InlineData(ActionParameters.IsInPositionToEveryone, "Hero", false)]
        [InlineData(ActionParameters.IsInPositionToEveryone, "Alice", false)]
        [InlineData(ActionParameters.IsOutOfPositionToEveryone, "Hero", true)]
        [InlineData(ActionParameters.IsOutOfPositionToEveryone, "Alice", false)]
        [InlineData(ActionParameters.IsInPositionPostflopToAllVpiped, "Hero", false)]
        [InlineData(ActionParameters.IsOutOfPositionPostflopToAllVpiped, "Hero", true)]
        [InlineData(ActionParameters.IsOutOfPositionPostflopToAllVpiped, "Carol", true)]
        public void PositionParametersAskTheSeatsOfEveryVillainLeftOrOfEveryoneWhoPutMoneyIn(ActionParameters par, string nickname, bool isOpportunity)
        {
            // Bob on the button is in position to everyone, and Hero in the big blind is out of
            // position to everyone. Alice in the cutoff has players on both sides of her and so is
            // neither.
            Assert.Equal(isOpportunity, Check(PacificHand(), PlayersFirstAction(Streets.Preflop, par, 1), nickname) != null);
        }

        [Theory]
        [InlineData(Streets.Preflop, ActionParameters.EffStacksizeAmongVpipedInBBLeft, 100, "Bob", true)]
        [InlineData(Streets.Preflop, ActionParameters.EffStacksizeInBBLeft, 100, "Bob", false)]
        [InlineData(Streets.Preflop, ActionParameters.EffStacksizeAmongVpipedInBBRight, 100, "Bob", false)]
        [InlineData(Streets.Preflop, ActionParameters.EffStacksizeAmongVpipedInBBLeft, 100, "Hero", false)]
        [InlineData(Streets.Preflop, ActionParameters.EffStacksizeAmongVpipedInMRight, 70, "Hero", true)]
        [InlineData(Streets.Preflop, ActionParameters.PossibleCallRangeInBBLeft, 2, "Hero", true)]
        [InlineData(Streets.Preflop, ActionParameters.PossibleCallRangeInBBLeft, 2.5, "Hero", false)]
        [InlineData(Streets.Preflop, ActionParameters.PossibleRaiseRangeInBBRight, 3, "Hero", false)]
        [InlineData(Streets.Preflop, ActionParameters.PossibleRaiseRangeInBBRight, 5, "Hero", true)]
        [InlineData(Streets.Flop, ActionParameters.PossibleBetAmountToPotLeft, 10, "Hero", true)]
        [InlineData(Streets.Flop, ActionParameters.PossibleBetAmountToPotLeft, 20, "Hero", false)]
        [InlineData(Streets.Preflop, ActionParameters.IsRaiseNotAllinPossible, 1, "Hero", true)]
        public void StackAndPossibleAmountParametersMeasureTheSpotInTheirUnit(Streets street, ActionParameters par, double value, string nickname, bool isOpportunity)
        {
            // At a $0.10 big blind Hero has 100 bb. Facing a 3 bb open with 1 bb posted, a call
            // costs 3 - 1 = 2 bb, so a lower bound of 2 passes and 2.5 does not. Hero's raise
            // amounts start above 3 bb and within 5. On the flop Hero's stack is over 10 and under
            // 20 pots.
            Assert.Equal(isOpportunity, Check(PacificHand(), PlayersFirstAction(street, par, value), nickname) != null);
        }

        [Theory]
        [InlineData(ActionParameters.IsFishOrAtLeast2RegsLeft, "", true)]
        [InlineData(ActionParameters.IsFishOrAtLeast2RegsLeft, "Hero", false)]
        [InlineData(ActionParameters.IsFishOrAtLeast2RegsLeft, "Hero,Bob", true)]
        [InlineData(ActionParameters.ExcludeRegVsFish, "Hero", false)]
        [InlineData(ActionParameters.ExcludeRegVsFish, "Hero,Bob", true)]
        [InlineData(ActionParameters.ExcludeRegVsFish, "", true)]
        public void RegAndFishParametersAskTheActorAndTheVillainsLeft(ActionParameters par, string regs, bool isOpportunity)
        {
            var hand = PacificHand();
            // Splitting the empty string yields one empty name, which marks nobody a reg.
            hand.Players.ForEach(x => x.IsReg = regs.Split(',').Contains(x.Nickname));
            // ExcludeRegVsFish drops Hero as a lone reg, but not when Bob is a reg too or when
            // nobody is.
            Assert.Equal(isOpportunity, Check(hand, PlayersFirstAction(Streets.Preflop, par, 1), "Hero") != null);
        }

        [Theory]
        [InlineData(HandOptionParameters.ChipsumLeft, 40, true)]
        [InlineData(HandOptionParameters.ChipsumLeft, 41, false)]
        [InlineData(HandOptionParameters.ChipsumRight, 41, true)]
        [InlineData(HandOptionParameters.ChipsumRight, 40, false)]
        public void ChipsumBoundsTheChipsOnTheTable(HandOptionParameters option, double value, bool isOpportunity)
        {
            // Between them, the rows put the chip sum above 40 and below 41.
            var filter = new Filter { Id = 1, HandOptions = { [option] = value } };
            Assert.Equal(isOpportunity, Check(PacificHand(), filter, "Hero") != null);
        }

        private static HandStrengthCardCell Cell(HandValues flop) => new HandStrengthCardCell { FlopHandValueMask = flop };
        private static HandStrengthCardOperator Op(HandStrengthOperators op) => new HandStrengthCardOperator { Operator = op };
        private static HandStrengthCard Card(params ProtoObject[] items) => new HandStrengthCard { Items = items.ToList() };

        // Hero's AhKd is top pair on 2h7dKc, not air.
        public static TheoryData<HandStrengthCard, bool> Cards => new TheoryData<HandStrengthCard, bool>
        {
            { Card(Cell(HandValues.TopPair)), true },
            { Card(Cell(HandValues.Air)), false },
            { Card(Cell(HandValues.Air), Op(HandStrengthOperators.Or), Cell(HandValues.TopPair)), true },
            { Card(Cell(HandValues.TopPair), Op(HandStrengthOperators.And), Cell(HandValues.Air)), false },
            { Card(Op(HandStrengthOperators.Not), Cell(HandValues.Air)), true },
            { Card(Cell(HandValues.TopPair), Op(HandStrengthOperators.AndNot), Cell(HandValues.Air)), true },
            { Card(Cell(HandValues.Air), Op(HandStrengthOperators.OrNot), Cell(HandValues.TopPair)), false },
            { Card(Op(HandStrengthOperators.Not), Card(Cell(HandValues.Air), Op(HandStrengthOperators.And), Cell(HandValues.TopPair))), true },
            { Card(Cell(HandValues.Air), Op(HandStrengthOperators.Or), Card(Cell(HandValues.TopPair), Op(HandStrengthOperators.AndNot), Cell(HandValues.Air))), true },
        };

        [Theory]
        [MemberData(nameof(Cards))]
        public void AHandStrengthCardGivesTheCaseOfTheKnownCardsAndNoOpportunityWithoutThem(HandStrengthCard card, bool isCase)
        {
            var filter = new Filter { Id = 1 };
            filter.HandStregth.Card = card;
            var hand = PacificHand();

            // Hero's cards are known, so the card decides only the case. Bob folds on the turn
            // without showing, so he is no opportunity.
            var hero = Check(hand, filter, "Hero");
            Assert.True(hero.HitCaseOpp.Opp);
            Assert.Equal(isCase, hero.HitCaseOpp.Case);
            Assert.Null(Check(hand, filter, "Bob"));
        }

        [Fact]
        public void StreetsJoinedByOrMatchWhenAnyStreetDoes()
        {
            var filter = new Filter { Id = 1 };
            filter.GetOrCreateStreetOptions(Streets.Preflop).CreateActionRow().Actions.Add(new ActionInFilter(ActionTypes.Raise, true));
            filter.GetOrCreateStreetOptions(Streets.Flop).CreateActionRow().Actions.AddRange(new[]
            {
                new ActionInFilter(ActionTypes.Check, true), new ActionInFilter(ActionTypes.Bet, false), new ActionInFilter(ActionTypes.Raise, true)
            });
            // With streets joined by AND, the preflop raise fails for Hero, who only calls.
            Assert.Null(Check(PacificHand(), filter, "Hero"));

            filter.IsStreetsOR = true;
            var hero = Check(PacificHand(), filter, "Hero");
            // With OR the flop row alone matches, and the noted hit is Hero's flop raise.
            Assert.True(hero.HitCaseOpp.Case);
            Assert.Equal(ActionTypes.Raise, hero.HitedAction.Type);
            Assert.Equal(Streets.Flop, hero.HitedAction.Street);
        }

        [Fact]
        public void TheFiltersBoardGroupsTheBoardBelongsToAreNoted()
        {
            using var dir = new TempDirectory();
            // Groups 1 and 3 are king-high like 2h7dKc, and group 2 is ace-high. The filter lists
            // 1 and 2, so only 1 is both.
            ConfigBoardGroups.I.BoardGroups = new List<BoardGroup>
            {
                new BoardGroup { Id = 1, FlopBoardMask = FlopBoard.HighCardK },
                new BoardGroup { Id = 2, FlopBoardMask = FlopBoard.HighCardA },
                new BoardGroup { Id = 3, FlopBoardMask = FlopBoard.HighCardK }
            };
            var filter = new Filter { Id = 1, BoardGroupsIds = { 1, 2 } };
            filter.GetOrCreateStreetOptions(Streets.Flop).CreateActionRow().Actions.Add(new ActionInFilter(ActionTypes.Raise, true));

            Assert.Equal(new[] { 1 }, Check(PacificHand(), filter, "Hero").HitedBoardGroups);
        }

        [Theory]
        [InlineData(2, false, true)]
        [InlineData(3, false, false)]
        [InlineData(2, true, false)]
        public void StatRangesAskTheBuiltStatsOfTheActorOrOfTheVillainsLeft(int minOpportunities, bool ofVillainsLeft, bool isOpportunity)
        {
            using var db = new TestDatabase();
            var cache = new PsdCache();
            Workflow.RegisterInstance(cache);
            var hand = PacificHand();
            // Game type 3 matches the stat stored below for filter 5.
            hand.GameTypeOption = new GameTypeOption { Id = 3 };
            var stat = cache.GetItem("Hero".ToNicknameRoom(Rooms.Pacific)).GetFilterStatDataOrCreate(5, 3).StatData;
            (stat.Cases, stat.Opportunities) = (1, 2);
            var filter = PlayersFirstAction(Streets.Preflop, ActionParameters.IsRaisePossible, 1);
            var action = filter.GetAllActions().Single();
            action.StatRanges.Add(new FilterStatRange { FilterId = 5, Range = new Range(40, 60), MinOpportuniesCount = minOpportunities });
            action.IsStatRangesAppliedToLeftVillains = ofVillainsLeft;

            // A minimum of 3 opportunities exceeds the 2 stored. The villains left have no stats,
            // so asking them fails.
            Assert.Equal(isOpportunity, Check(hand, filter, "Hero") != null);
        }
    }
}
