using System.Collections.Generic;
using System.Linq;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using Xunit;

namespace CalsaLia.Tests
{
    public class HandStrengthEditorTests
    {
        private static HandStrengthCard Card(params ProtoObject[] items) => new HandStrengthCard { Items = items.ToList() };

        private static HandStrengthCardCell Cell(HandValues flop) => new HandStrengthCardCell { FlopHandValueMask = flop };

        private static HandStrengthTabViewModel Tab(HandStrengthCard card)
        {
            var filter = new Filter();
            filter.HandStregth.Card = card;
            var tab = new HandStrengthTabViewModel { UndoRedoManager = new UndoRedoManager() };
            tab.SetModel(filter);
            return tab;
        }

        /// <summary>
        /// Clicks the card's first cell. With control pressed, the card joins the current selection
        /// instead of replacing it.
        /// </summary>
        private static void Click(HandStrengthExpressionPanelViewModel panel, HandStrengthCardViewModel card, bool ctrl) =>
            panel.OnSelectionInitiated(new SelectionInitiatedArgs { Source = card.GetAllCells().First(), IsControlPressed = ctrl });

        [Fact]
        public void NotThenAndGroupingGivesOneCardWithAndNotAndOneUndoRestoresTheCards()
        {
            var tab = Tab(Card(Cell(HandValues.Air)));
            var panel = tab.ExpressionPanelPanel;
            var first = panel.Cards[0];
            var second = new HandStrengthCardViewModel(Card(Cell(HandValues.LowPair)), tab.UndoRedoManager, panel);
            panel.AddCard(second);

            // The second card is negated, then the first is added with control, so And joins them
            // as cell, AndNot, cell: Air AndNot LowPair.
            Click(panel, second, false);
            panel.NotCommand.Execute(null);
            Click(panel, first, true);
            Assert.True(panel.AndCommand.CanExecute(null));
            panel.AndCommand.Execute(null);

            var items = tab.GetModel(new Filter()).HandStregth.Card.Items;
            Assert.Equal(3, items.Count);
            Assert.Equal(HandValues.Air, ((HandStrengthCardCell)items[0]).FlopHandValueMask);
            Assert.Equal(HandStrengthOperators.AndNot, ((HandStrengthCardOperator)items[1]).Operator);
            Assert.Equal(HandValues.LowPair, ((HandStrengthCardCell)items[2]).FlopHandValueMask);
            Assert.Equal(2, panel.Cards.Count);
            // The two cards become one, and an empty card stays last for further input.
            Assert.True(panel.Cards.Last().IsEmpty);

            // A single undo reverses the whole grouping and returns both original card view models
            // in their old order.
            tab.UndoRedoManager.Undo();
            Assert.Equal(new[] { first, second }, panel.Cards.Take(2));
            Assert.Single(tab.GetModel(new Filter()).HandStregth.Card.Items);
        }

        [Fact]
        public void GroupingNeedsTwoSelectedCardsAndEmptyCardsAreRefused()
        {
            var tab = Tab(Card(Cell(HandValues.Air)));
            var panel = tab.ExpressionPanelPanel;
            var empty = panel.Cards.Last();

            // One selected card is not enough to group. The trailing empty card can be neither
            // removed nor negated.
            Click(panel, panel.Cards[0], false);
            Assert.False(panel.AndCommand.CanExecute(null));
            Assert.False(panel.OrCommand.CanExecute(null));
            Assert.False(panel.RemoveCardCommand.CanExecute(empty));

            Click(panel, empty, false);
            Assert.False(panel.NotCommand.CanExecute(null));
        }

        [Fact]
        public void CheckingAHandValueInTheEmptyCardPutsItIntoTheFilterAndOpensANewEmptyCard()
        {
            var tab = Tab(null);
            var panel = tab.ExpressionPanelPanel;

            // Checking a value in the empty card turns it into a real card and opens another empty
            // card behind it.
            panel.Cards.Last().GetAllCells().Single().TurnHandValues.Single(x => x.Value == HandValues.TopPair).IsChecked = true;

            Assert.Equal(2, panel.Cards.Count);
            Assert.True(panel.Cards.Last().IsEmpty);
            Assert.False(tab.IsDefault);
            Assert.Equal(HandValues.TopPair, ((HandStrengthCardCell)tab.GetModel(new Filter()).HandStregth.Card.Items.Single()).TurnHandValueMask);
        }

        // Undo as FilterViewModel.UndoExecute runs it, after a step that records none: the empty
        // card opened for the next input stays.
        [Fact]
        public void UndoAfterCheckingAValueInTheEmptyCardKeepsTheNewEmptyCard()
        {
            var tab = Tab(null);
            var panel = tab.ExpressionPanelPanel;
            panel.Cards.Last().GetAllCells().Single().TurnHandValues.Single(x => x.Value == HandValues.TopPair).IsChecked = true;

            // The check may record no undo step, so undo runs only when one exists.
            if (tab.UndoRedoManager.HasUndoOperations)
                tab.UndoRedoManager.Undo();

            Assert.Equal(2, panel.Cards.Count);
            Assert.True(panel.Cards.Last().IsEmpty);
        }

        [Fact]
        public void AnEmptyExpressionIsStoredAsANewEmptyCard()
        {
            var tab = Tab(null);
            Assert.True(tab.IsDefault);

            // An empty expression is still stored as a card with no items, not as null.
            var card = tab.GetModel(new Filter()).HandStregth.Card;
            Assert.NotNull(card);
            Assert.Empty(card.Items);
        }
    }
}
