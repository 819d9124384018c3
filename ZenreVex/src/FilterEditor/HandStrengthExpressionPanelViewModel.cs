/*
 * Edits a hand-strength filter expression as a list of top-level cards. Each card is a
 * HandStrengthCardViewModel that may nest further cards, cells and operators. SetModel wraps the
 * model in the first card. UpdateEmptyCard runs on load and whenever a top-level card changes, and
 * appends an empty card for new input when the last card has content. And/Or fold the selected
 * cards into one new card at the front, Not is passed to the selected card, and Ungroup splits
 * cards into one card per cell. Every insert or removal pushes its inverse onto the undo manager,
 * and every change to Cards recomputes the root, first-item, tree-level and default flags.
 */
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ZenreVex.FilterEditor
{
    public class HandStrengthExpressionPanelViewModel : ViewModelBase<HandStrengthCard>, ISelectionScope
    {
        [UndoRedoTestIgnore]
        private readonly UndoRedoManager undoRedo;

        /// <summary>
        /// Top-level cards only; nested cards are reached through GetAllCards.
        /// </summary>
        private ObservableCollection<HandStrengthCardViewModel> cards;

        private HandStrengthCardViewModel selectedCard;

        /// <summary>
        /// True when every top-level card is empty, so the panel holds no expression.
        /// </summary>
        private bool isDefault;

        private int maxCardsTreeLevel;

        public HandStrengthExpressionPanelViewModel(HandStrengthCard model, UndoRedoManager undoRedo, bool setModel, object parent)
            : base(model, false, parent)
        {
            this.undoRedo = undoRedo;
            Cards = new ObservableCollection<HandStrengthCardViewModel>();
            Cards.CollectionChanged += Cards_CollectionChanged;
            // Runs after Cards_CollectionChanged and hooks every card added to Cards, so each
            // top-level card's CardChanged and NestingChanged reach this panel.
            Cards.CollectionChanged += (s, e) => e.NewItems?.Cast<HandStrengthCardViewModel>().ForEach(a =>
            {
                a.CardChanged += Card_CardChanged;
                a.NestingChanged += Card_NestingChanged;
            });
            CreateCommands();
            if (setModel)
            {
                SetModel(model);
            }
        }

        public override void SetModel(HandStrengthCard model)
        {
            // A model with no items gets one default cell, so the selection of the first cell
            // below has something to select.
            if (model.Items.Count == 0)
            {
                model.Items.Add(new HandStrengthCardCell());
            }

            Cards.Add(new HandStrengthCardViewModel(model, undoRedo, this));

            // Called before the selection is set, so the trailing empty card already exists when
            // selection and levels are computed.
            UpdateEmptyCard();

            Cards.First().GetAllCells().First().IsSelected = true;
            SelectedCard = Cards.First();

            UpdateIsDefault();
            UpdateTreeLevel();
        }

        public override HandStrengthCard GetModel(HandStrengthCard model)
        {
            // The model parameter is not used. The result comes from the first non-empty card, or
            // is null when every card is empty.
            return Cards.FirstOrDefault(a => !a.IsEmpty)?.GetModel();
        }

        public ObservableCollection<HandStrengthCardViewModel> Cards
        {
            get { return cards; }
            set
            {
                cards = value;
                RaisePropertyChanged("Cards");
            }
        }

        [UndoRedoTestIgnore]
        public HandStrengthCardViewModel SelectedCard
        {
            get { return selectedCard; }
            set
            {
                selectedCard = value;
                RaisePropertyChanged("SelectedCard");
            }
        }

        public bool IsDefault
        {
            get { return isDefault; }
            set
            {
                isDefault = value;
                RaisePropertyChanged("IsDefault");
            }
        }

        public int MaxCardsTreeLevel
        {
            get { return maxCardsTreeLevel; }
            set
            {
                maxCardsTreeLevel = value;
                RaisePropertyChanged("MaxCardsTreeLevel");
            }
        }

        private void CreateCommands()
        {
            AndCommand = new RelayCommand(AndCommandHandler, CanPerformAndCommand);                
            NotCommand = new RelayCommand(NotCommandHandler, CanPerformNotCommand);
            OrCommand = new RelayCommand(OrCommandHandler, CanPerformOrCommand);
            UngroupCommand = new RelayCommand(UngroupCommandHandler, CanPerformUngroupCommand);

            // Needs more than one card and a non-empty target, so the trailing empty card cannot
            // be removed this way.
            RemoveCardCommand = new RelayCommand<HandStrengthCardViewModel>(RemoveCard, a => Cards.Count > 1 && !a.IsEmpty);
        }

        public ICommand AndCommand { get; set; }

        public ICommand OrCommand { get; set; }

        public ICommand NotCommand { get; set; }

        public ICommand UngroupCommand { get; set; }

        public RelayCommand<HandStrengthCardViewModel> RemoveCardCommand { get; set; }

        public void GroupSelection(HandStrengthOperators @operator)
        {
            // Empty cards are skipped even when selected, so a selection of two cards where one is
            // empty groups a single card.
            var cards = Cards.Where(a => a.IsSelected && !a.IsEmpty).ToList();

            if (cards.Count <= 0)
            {
                return;
            }

            // All removals and the insert below are pushed inside one transaction, so one undo
            // restores every grouped card.
            using (var transaction = new UndoTransaction(undoRedo, "GroupsSelection"))
            {
                var newCard = new HandStrengthCardViewModel(new HandStrengthCard(), undoRedo, this);

                // For every section that being grouped
                foreach (var c in cards)
                {
                    // if section contains only a single cell
                    if (c.ContainsSingleCell)
                    {
                        // A single-cell card is flattened into its items rather than nested, which
                        // avoids a needless level of depth.
                        c.Items.ForEach(x => newCard.AddItem(x));
                    }
                    else
                    {
                        newCard.AddItem(c);
                    }

                    // If section is not last card inside selected cards, add operator after section
                    if (c != cards.Last())
                    {
                        newCard.AddItem(new HandStrengthCardOperatorViewModel(new HandStrengthCardOperator { Operator = @operator }, undoRedo, newCard));
                    }

                    // RemoveCard may move SelectedCard to a neighbour. ClearSelection below resets
                    // this once the new card is in place.
                    RemoveCard(c);
                }

                InsertCard(0, newCard);
                ClearSelection();
                newCard.UnselectAllChildren();

                // Merges operator pairs created by flattening. For example, [A, And, Not, B]
                // becomes [A, AndNot, B].
                SimplifyCard(newCard);
            }            
        }

        public void Ungroup(List<HandStrengthCardViewModel> cards)
        {
            using (var transaction = new UndoTransaction(undoRedo, "Ungroup"))
            {
                // Only cells are kept; operators between them are dropped. Cards with three cells,
                // for instance, become three one-cell cards.
                var newCards = cards.SelectMany(a => a.GetAllCells()).Select(a =>
                {
                    var newCard = new HandStrengthCardViewModel(null, undoRedo, this);
                    newCard.AddItem(a);
                    return newCard;
                });

                // New cards are appended at the end of Cards before the originals are removed,
                // while the cells are still reachable through the old cards.
                newCards.ForEach(a => AddCard(a));
                cards.ForEach(RemoveCard);
            }
        }

        private void SimplifyCard(HandStrengthCardViewModel card)
        {
            // Scans adjacent pairs, with item2 before item1. Only Not after And gives AndNot, and
            // Not after Or gives OrNot; any other operator pair collapses to Or.
            for (int i = 1; i < card.Items.Count; i++)
            {
                var item1 = card.Items[i];
                var item2 = card.Items[i - 1];

                if (item1 is HandStrengthCardOperatorViewModel && item2 is HandStrengthCardOperatorViewModel)
                {
                    var op1 = item1.Cast<HandStrengthCardOperatorViewModel>().SelectedOperator;
                    var op2 = item2.Cast<HandStrengthCardOperatorViewModel>().SelectedOperator;
                    var op12op2 = HandStrengthOperators.Or;
                    
                    if (op1 == HandStrengthOperators.Not && op2 == HandStrengthOperators.And)
                    {
                        op12op2 = HandStrengthOperators.AndNot;
                    }
                    else if (op1 == HandStrengthOperators.Not && op2 == HandStrengthOperators.Or)
                    {
                        op12op2 = HandStrengthOperators.OrNot;
                    }

                    // Inserting at i pushes item1 to i+1. Once both old operators are removed, the
                    // merged operator sits at i-1.
                    card.InsertItem(i, new HandStrengthCardOperatorViewModel(new HandStrengthCardOperator { Operator = op12op2 }, undoRedo, card));

                    card.RemoveItem(item1);
                    card.RemoveItem(item2);
                    // With the loop's increment, i stays put, so the next pass compares the merged
                    // operator with the item that now follows it.
                    i--;
                }
            }
        }

        public void AddCard(HandStrengthCardViewModel card, bool toPushUndo = true)
        {
            // Inserting at Cards.Count appends, which places the card after any trailing empty
            // card.
            InsertCard(Cards.Count, card, toPushUndo);
        }

        /// <summary>
        /// toPushUndo is false for the automatic empty card, so undo never removes it on its own.
        /// </summary>
        public void InsertCard(int index, HandStrengthCardViewModel card, bool toPushUndo = true)
        {
            if (toPushUndo)
            {
                undoRedo.Push(henv => henv.RemoveCard(card), this, "");
            }
            Cards.Insert(index, card);
        }

        public void RemoveCard(HandStrengthCardViewModel card)
        {
            // The index is taken before removal so the undo action can reinsert the card at its
            // old position.
            var index = Cards.IndexOf(card);

            undoRedo.Push(henv => henv.InsertCard(index, card), this, "");

            Cards.Remove(card);

            // When the removed card was selected, selection moves to the card that took its index.
            // If no card took it, selection moves to the new last card, and then to that card's
            // first cell.
            if (SelectedCard == card)
            {
                this.SelectedCard = null;
                if (Cards.Count > index)
                {
                    var cards = Cards;
                    cards[index].IsSelected = true;
                    SelectedCard = cards[index];
                }
                else if (Cards.Count > 0)
                {
                    Cards[Cards.Count - 1].IsSelected = true;
                    SelectedCard = Cards[Cards.Count - 1];
                }
            }

            if (SelectedCard != null)
            {
                SelectedCard.GetAllCells().First().IsSelected = true;
            }
        }

        public void OnSelectionInitiated(SelectionInitiatedArgs args)
        {
            // A plain click selects one root card, and also the clicked cell if the source is a
            // cell.
            if (!args.IsControlPressed)
            {
                ClearSelection();
                SelectedCard = GetRootCard(args.Source);
                SelectedCard.IsSelected = true;

                if (args.Source is HandStrengthCardCellViewModel)
                {
                    ((HandStrengthCardCellViewModel)args.Source).IsSelected = true;
                }                
            }
            else
            {
                // Ctrl-click clears cell selections in all cards and toggles the whole root card,
                // building the multi-card selection that And/Or need.
                foreach (HandStrengthCardViewModel handStrengthCardViewModel in Cards)
                {
                    handStrengthCardViewModel.UnselectAllChildren();
                }
                HandStrengthCardViewModel rootCard = GetRootCard(args.Source);
                rootCard.IsSelected = !rootCard.IsSelected;
            }
            // Marked handled so the selection is not processed again further up.
            args.Handled = true;
        }

        public void UpdateEmptyCard()
        {
            // If the last card has content, a fresh empty card with one default cell is appended
            // without undo. If the last two cards are both empty, the last is dropped.
            var last = Cards.Last();
            if (!last.IsEmpty)
            {
                AddCard(new HandStrengthCardViewModel(new HandStrengthCard() { Items = new List<ProtoObject>() { new HandStrengthCardCell() } }, undoRedo, this), false);
            }
            else if (Cards.Count > 1 && Cards.PrevLast().IsEmpty)
            {
                Cards.Remove(last);
            }

            // Afterwards only the last empty card survives, and any earlier empty cards are
            // removed.
            last = Cards.LastOrDefault(a => a.IsEmpty);
            Cards.Remove(a => a != last && a.IsEmpty);
        }

        public void ClearSelection()
        {
            foreach (var card in Cards)
            {
                card.IsSelected = false;
                card.UnselectAllChildren();

                SelectedCard = null;
            }
        }

        public void UpdateFirstCard()
        {
            foreach (var card in Cards)
            {
                card.IsFirstItem = false;
            }


            Cards[0].IsFirstItem = true;
        }

        public HandStrengthCardViewModel GetRootCard(object item)
        {
            // Matches either a top-level card itself or the top-level card that contains the item,
            // and returns null when none does.
            return Cards.FirstOrDefault(x => x == item || x.ContainsChild(item));
        }

        private void UpdateIsDefault()
        {
            IsDefault = Cards.All(a => a.IsEmpty);
        }

        public IEnumerable<HandStrengthCardViewModel> GetAllCards()
        {
            // Union removes duplicates between top-level cards and their descendants.
            return Cards.Union(Cards.SelectMany(a => a.GetAllCards()));
        }

        private void UpdateTreeLevel()
        {
            // Top-level cards are level 1 and push levels down to their children. The maximum is
            // then taken over every card at any depth.
            Cards.ForEach(x =>
            {
                x.TreeLevel = 1;
                x.UpdateChildTreeLevels();
            });
            MaxCardsTreeLevel = GetAllCards().MaxOrDefault(x => x.TreeLevel);
        }

        private void UpdateRootCards()
        {
            // Each top-level card is set as root and then its descendants are unset. A card
            // reachable from a later top-level card therefore ends up not root.
            Cards.ForEach(x =>
            {
                x.IsRootCard = true;
                x.GetAllCards().ForEach(y => y.IsRootCard = false);
            });
        }


        private void Cards_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateRootCards();
            UpdateFirstCard();

            UpdateTreeLevel();
            UpdateIsDefault();
        }

        private void Card_CardChanged(HandStrengthCardViewModel sender)
        {
            // Changes from nested cards are ignored here; only top-level cards refresh the empty
            // card and the flags.
            if (Cards.Contains(sender))
            {
                UpdateEmptyCard();
                UpdateIsDefault();
                UpdateRootCards();
            }
        }

        private void Card_NestingChanged(HandStrengthCardViewModel sender)
        {
            UpdateTreeLevel();
            UpdateRootCards();
        }

        private void AndCommandHandler()
        {
            GroupSelection(HandStrengthOperators.And);
        }

        private bool CanPerformAndCommand()
        {
            // Counts selected cards including empty ones, although GroupSelection later skips
            // empty ones.
            return Cards.CountAtLeast(2, x => x.IsSelected);
        }

        private void OrCommandHandler()
        {
            GroupSelection(HandStrengthOperators.Or);
        }

        private bool CanPerformOrCommand()
        {
            return Cards.CountAtLeast(2, x => x.IsSelected);
        }

        private void NotCommandHandler()
        {
            // Applies Not only to SelectedCard, not to the whole multi-selection.
            SelectedCard.AddNot();
        }

        private bool CanPerformNotCommand()
        {
            return SelectedCard != null && !SelectedCard.IsEmpty;
        }

        private void UngroupCommandHandler()
        {
            Ungroup(Cards.Where(a => a.IsSelected).ToList());
        }

        private bool CanPerformUngroupCommand()
        {
            // Enabled only when some selected card is not a single-cell card, since splitting a
            // single-cell card would change nothing.
            return Cards.Any(a => a.IsSelected && !a.ContainsSingleCell);
        }
    }
}
