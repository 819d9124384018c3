using global::Common;

namespace ZenreVex.Common
{
    /// <summary>
    /// Editable left and right ends of a range; each edit is passed to the observer.
    /// DefaultValue is the range that means no restriction.
    /// </summary>
    public class RangeViewModel : ViewModelBase<Range>
    {
        private readonly IRangeChangedObserver _observer;
        private double _left;
        private double _right;

        public RangeViewModel(Range model) : this(model, null, null, null)
        {
        }

        public RangeViewModel(Range model, Range defaultValue) : this(model, defaultValue, null, null)
        {
        }

        public RangeViewModel(Range model, IRangeChangedObserver observer, object parent) : this(model, null, observer, parent)
        {
        }

        public RangeViewModel(Range model, Range defaultValue, IRangeChangedObserver observer, object parent)
            : base(model, true, parent)
        {
            DefaultValue = defaultValue ?? model.Clone();
            _observer = observer;
        }

        public Range DefaultValue { get; }

        /// <summary>
        /// False for counts with a finite top, whose right end may not be set to infinity.
        /// </summary>
        public bool IsRightInfinityPossible { get; set; } = true;

        public double Left
        {
            get => _left;
            set
            {
                _left = value;
                RaisePropertyChanged();
                _observer?.OnRangeChanged(GetModel());
            }
        }

        public double Right
        {
            get => _right;
            set
            {
                _right = value;
                RaisePropertyChanged();
                _observer?.OnRangeChanged(GetModel());
            }
        }

        public override void SetModel(Range model)
        {
            _left = model.Left;
            _right = model.Right;
        }

        /// <summary>
        /// Returns a new range, so a model handed out earlier is not changed by later edits.
        /// </summary>
        public override Range GetModel(Range model)
        {
            return new Range(Left, Right);
        }
    }
}
