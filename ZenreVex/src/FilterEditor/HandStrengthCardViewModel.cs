using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// A hand-strength card in the editor: cells, operators and nested cards in reading order.
    /// Each change of the items pushes its inverse for undo and raises CardChanged; a change of
    /// nested cards also raises NestingChanged.
    /// </summary>
    public class HandStrengthCardViewModel : ViewModelBase<HandStrengthCard>, ISelectable
    {
        private readonly UndoRedoManager undoRedo;
        private bool isSelected;
        private bool isFirstItem;
        private bool isRootCard;
        private int treeLevel;

        public event Action<HandStrengthCardViewModel> CardChanged = delegate { };

        public event Action<HandStrengthCardViewModel> NestingChanged = delegate { };

        /// <summary>
        /// A null model gives a card without items.
        /// </summary>
        public HandStrengthCardViewModel(HandStrengthCard model, UndoRedoManager undoRedo, object parent)
            : base(model, false, parent)
        {
            this.undoRedo = undoRedo;
            if (model != null)
            {
                SetModel(model);
            }
        }

        public List<ViewModelBase> Items { get; } = new List<ViewModelBase>();

        public override void SetModel(HandStrengthCard model)
        {
            foreach (var item in model.Items)
            {
                if (item is HandStrengthCardCell cell)
                    Items.Add(new HandStrengthCardCellViewModel(cell, this));
                else if (item is HandStrengthCardOperator op)
                    Items.Add(new HandStrengthCardOperatorViewModel(op, undoRedo, this));
                else if (item is HandStrengthCard card)
                    Items.Add(new HandStrengthCardViewModel(card, undoRedo, this));
            }
        }

        /// <summary>
        /// Builds a new card from the items; the model argument is not used.
        /// </summary>
        public override HandStrengthCard GetModel(HandStrengthCard model)
        {
            return new HandStrengthCard { Items = Items.Select(a => (ProtoObject)a.GetModelBase()).ToList() };
        }

        public bool IsEmpty => GetAllCells().All(a => a.IsEmpty);

        public bool ContainsSingleCell => GetAllCells().Count() == 1;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public bool IsFirstItem
        {
            get { return isFirstItem; }
            set
            {
                isFirstItem = value;
                RaisePropertyChanged("IsFirstItem");
            }
        }

        public bool IsRootCard
        {
            get { return isRootCard; }
            set
            {
                isRootCard = value;
                RaisePropertyChanged("IsRootCard");
            }
        }

        public int TreeLevel
        {
            get { return treeLevel; }
            set
            {
                treeLevel = value;
                RaisePropertyChanged("TreeLevel");
            }
        }

        public void AddItem(ViewModelBase item)
        {
            InsertItem(Items.Count, item);
        }

        public void InsertItem(int index, ViewModelBase item)
        {
            undoRedo.Push(card => card.RemoveItem(item), this, "");
            Items.Insert(index, item);
            item.Parent = this;
            OnItemsChanged(item);
        }

        public void RemoveItem(ViewModelBase item)
        {
            var index = Items.IndexOf(item);
            undoRedo.Push(card => card.InsertItem(index, item), this, "");
            Items.Remove(item);
            OnItemsChanged(item);
        }

        /// <summary>
        /// Puts a Not operator in front of the card's items.
        /// </summary>
        public void AddNot()
        {
            InsertItem(0, new HandStrengthCardOperatorViewModel(new HandStrengthCardOperator { Operator = HandStrengthOperators.Not }, undoRedo, this));
        }

        /// <summary>
        /// The cells of this card and of its nested cards, in reading order.
        /// </summary>
        public IEnumerable<HandStrengthCardCellViewModel> GetAllCells()
        {
            return Items.SelectMany(a => a is HandStrengthCardViewModel card
                ? card.GetAllCells()
                : a is HandStrengthCardCellViewModel cell ? new[] { cell } : Enumerable.Empty<HandStrengthCardCellViewModel>());
        }

        /// <summary>
        /// The nested cards at every depth, without this card.
        /// </summary>
        public IEnumerable<HandStrengthCardViewModel> GetAllCards()
        {
            return Items.OfType<HandStrengthCardViewModel>().SelectMany(a => new[] { a }.Concat(a.GetAllCards()));
        }

        public bool ContainsChild(object item)
        {
            return Items.Contains(item) || Items.OfType<HandStrengthCardViewModel>().Any(a => a.ContainsChild(item));
        }

        public void UnselectAllChildren()
        {
            foreach (var item in Items.OfType<ISelectable>())
            {
                item.IsSelected = false;
            }
            Items.OfType<HandStrengthCardViewModel>().ForEach(a => a.UnselectAllChildren());
        }

        /// <summary>
        /// Each nested card sits one level below the card holding it.
        /// </summary>
        public void UpdateChildTreeLevels()
        {
            foreach (var card in Items.OfType<HandStrengthCardViewModel>())
            {
                card.TreeLevel = TreeLevel + 1;
                card.UpdateChildTreeLevels();
            }
        }

        /// <summary>
        /// A cell of the card asks for other hand values.
        /// </summary>
        public void OnCellChanged()
        {
            CardChanged(this);
        }

        private void OnItemsChanged(ViewModelBase item)
        {
            CardChanged(this);
            if (item is HandStrengthCardViewModel)
            {
                NestingChanged(this);
            }
        }
    }
}
