using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// One cell of a hand-strength card in the editor: the hand values it asks for on each street.
    /// </summary>
    public class HandStrengthCardCellViewModel : ViewModelBase<HandStrengthCardCell>, ISelectable
    {
        private bool isSelected;

        public HandStrengthCardCellViewModel(HandStrengthCardCell model, object parent)
            : base(model, true, parent)
        {
            // Each street gets its own option list, bound to its own mask through a getter and
            // setter.
            FlopHandValues = Options(() => Model.FlopHandValueMask, x => Model.FlopHandValueMask = x);
            TurnHandValues = Options(() => Model.TurnHandValueMask, x => Model.TurnHandValueMask = x);
            RiverHandValues = Options(() => Model.RiverHandValueMask, x => Model.RiverHandValueMask = x);
        }

        public bool IsEmpty => Model.IsEmpty;

        public List<HandValueOption> FlopHandValues { get; }

        public List<HandValueOption> TurnHandValues { get; }

        public List<HandValueOption> RiverHandValues { get; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Every hand value, checked when the street's mask holds it; a change tells the card.
        /// </summary>
        private List<HandValueOption> Options(Func<HandValues> getMask, Action<HandValues> setMask)
        {
            // One option per HandValues value. The mask is read through the getter each time, so
            // options show the model's current state.
            return Enum.GetValues(typeof(HandValues)).Cast<HandValues>()
                .Select(x => new HandValueOption(x, getMask, mask =>
                {
                    setMask(mask);
                    (Parent as HandStrengthCardViewModel)?.OnCellChanged();
                }))
                .ToList();
        }

        /// <summary>
        /// A hand value and whether a street's mask holds it.
        /// </summary>
        public class HandValueOption : ObservableObject
        {
            private readonly Func<HandValues> getMask;
            private readonly Action<HandValues> setMask;

            public HandValueOption(HandValues value, Func<HandValues> getMask, Action<HandValues> setMask)
            {
                Value = value;
                this.getMask = getMask;
                this.setMask = setMask;
            }

            public HandValues Value { get; }

            public bool IsChecked
            {
                // A value spanning several bits reads as checked when any of its bits is set. A
                // zero value, if present, never reads as checked.
                get { return (getMask() & Value) != 0; }
                set
                {
                    // Adds or clears only this value's bits and keeps the rest. For example, mask
                    // 0b0101 with value 0b0100 unchecked gives 0b0001.
                    setMask(value ? getMask() | Value : getMask() & ~Value);
                    RaisePropertyChanged("IsChecked");
                }
            }
        }
    }
}
