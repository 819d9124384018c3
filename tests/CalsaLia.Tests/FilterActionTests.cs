using System.Collections.Generic;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using ZenreVex.Poker;
using Xunit;
using Range = ZenreVex.Common.Range;

namespace CalsaLia.Tests
{
    public class FilterActionTests
    {
        /// <summary>
        /// A preflop raise sized 2 to 3 in big blinds with no stack limit. Most tests start from
        /// it.
        /// </summary>
        private static BetSizingOption RaiseInBb()
        {
            return new BetSizingOption
            {
                ActionType = ActionTypes.Raise,
                HandStage = HandStage.Preflop,
                AmountRange = new Range(2, 3),
                StacksizeToXRange = Range.ZeroToInf,
                InBB = true
            };
        }

        [Fact]
        public void BetSizingTabEditsTheFiltersOptionsAndTracksTheDefault()
        {
            var filter = new Filter();
            filter.BetSizing.BetSizingOptions = new List<BetSizingOption> { RaiseInBb() };
            var tab = new BetSizingTabViewModel { UndoRedoManager = new UndoRedoManager() };
            tab.SetModel(filter);
            Assert.False(tab.IsDefault);

            // Switching the first option to pot units clears its BB unit, as the checks after
            // GetModel show. The new option is appended after it.
            tab.BetSizingOptions.Items[0].ToPot = true;
            tab.BetSizingOptions.OnAddNewItemExecute();
            tab.GetModel(filter);

            List<BetSizingOption> options = filter.BetSizing.BetSizingOptions;
            Assert.Equal(2, options.Count);
            Assert.True(options[0].ToPot);
            Assert.False(options[0].InBB);
            Assert.Equal(3, options[0].AmountRange.Right);

            // Removing every option brings the tab back to its default, and GetModel then writes
            // an empty list rather than keeping the old one.
            tab.BetSizingOptions.RemoveItem(tab.BetSizingOptions.Items[1]);
            tab.BetSizingOptions.RemoveItem(tab.BetSizingOptions.Items[0]);
            Assert.True(tab.IsDefault);
            tab.GetModel(filter);
            Assert.Empty(filter.BetSizing.BetSizingOptions);
        }

        [Fact]
        public void LoadingAnOptionKeepsItsUnitsButEditingMakesThemExclusive()
        {
            var option = RaiseInBb();
            option.InM = true;
            var viewModel = new BetSizingOptionViewModel();
            viewModel.SetModel(option);
            Assert.True(viewModel.InBB);
            Assert.True(viewModel.InM);

            // Loading keeps both units set, but choosing a unit by hand clears the others.
            // Clearing it again brings none of them back.
            viewModel.ToPrevAction = true;
            Assert.False(viewModel.InBB);
            Assert.False(viewModel.InM);
            viewModel.ToPrevAction = false;
            Assert.False(viewModel.InBB);
        }

        [Fact]
        public void AnUneditedDescriptionFollowsTheOptionsSizing()
        {
            var option = RaiseInBb();
            var viewModel = new BetSizingOptionViewModel();
            viewModel.SetModel(option);
            // While the description is unedited, GetModel rebuilds it from action type, hand
            // stage, the range and the unit, here 3-4 with BB.
            viewModel.AmountToXRange.Left = 3;
            viewModel.AmountToXRange.Right = 4;
            viewModel.GetModel(option);
            Assert.Equal(option.ActionType + " " + option.HandStage + " 3-4 BB", option.Description);

            // Once the user types a description, later GetModel calls keep it instead of
            // rebuilding it.
            viewModel.Description = "Big open";
            viewModel.GetModel(option);
            Assert.Equal("Big open", option.Description);
        }

        [Fact]
        public void ActionAddedToAStreetRowReachesTheFilterAndUndoTakesItBack()
        {
            var filter = new Filter();
            var undoRedo = new UndoRedoManager();
            var tab = new FilterActionTabViewModel(filter, undoRedo, true, null);
            Assert.True(tab.IsDefault);

            // After the villain bet is added to the first flop row, the flop shows two rows. The
            // action is stored as a bet that is not the player's.
            tab.FlopOptions.ActionRows[0].AddNewActionCommand.Execute(FilterActionTypes.VillainBets);
            Assert.False(tab.IsDefault);
            Assert.Equal(2, tab.FlopOptions.ActionRows.Count);
            tab.GetModel(filter);

            ActionInFilter action = Assert.Single(filter.GetAllActions(Streets.Flop));
            Assert.Equal(ActionTypes.Bet, action.Type);
            Assert.False(action.IsPlayersAction);

            // One undo takes back the whole addition: the tab is default again and the filter
            // keeps no streets at all.
            undoRedo.Undo();
            Assert.True(tab.IsDefault);
            tab.GetModel(filter);
            Assert.Empty(filter.Streets);
        }
    }
}
