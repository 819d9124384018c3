/*
 * Wraps a BaseStatsRange model in five RangeViewModel children, built from the model in SetModel
 * and written back into a model by GetModel. A change raised by any child is forwarded as the
 * single Changed event carrying this view model, so a listener subscribes once instead of five
 * times. IsDefault reports whether every child still holds its open range.
 */
using System;
using Common;
using ZenreVex.RangeResearch;
using Range = ZenreVex.RangeResearch.Range;

namespace ZenreVex.Common
{
    public class BaseStatsRangeViewModel : ViewModelBase<BaseStatsRange>, IHasIsDefault
    {
        public event Action<BaseStatsRangeViewModel> Changed;

        private RangeViewModel _vpip;
        private RangeViewModel _pfr;
        private RangeViewModel _vpipPfrDifference;
        private RangeViewModel _limp;
        private RangeViewModel _hands;

        public BaseStatsRangeViewModel(BaseStatsRange model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }

        public override void SetModel(BaseStatsRange model)
        {
            // The four percentage ranges forbid an infinite right bound; only Hands keeps its
            // default, which matches the ZeroToInfInstance it is compared with in IsDefault.
            Vpip = new RangeViewModel(model.VpipRange) { IsRightInfinityPossible = false };
            Pfr = new RangeViewModel(model.PfrRange) { IsRightInfinityPossible = false };
            VpipPfrDifference = new RangeViewModel(model.VpipPfrDifference) { IsRightInfinityPossible = false };
            Limp = new RangeViewModel(model.LimpRange) { IsRightInfinityPossible = false };
            Hands = new RangeViewModel(model.HandsRange);

            // Handlers go on the instances just created; a child assigned later through a property
            // setter gets none, so its edits would not raise Changed.
            Vpip.PropertyChanged += (_, __) => OnChanged();
            Pfr.PropertyChanged += (_, __) => OnChanged();
            VpipPfrDifference.PropertyChanged += (_, __) => OnChanged();
            Limp.PropertyChanged += (_, __) => OnChanged();
            Hands.PropertyChanged += (_, __) => OnChanged();
        }

        /// <summary>
        /// Writes each child's current range into the given model and returns that same instance
        /// rather than a new one.
        /// </summary>
        public override BaseStatsRange GetModel(BaseStatsRange model)
        {
            model.VpipRange = Vpip.GetModel();
            model.PfrRange = Pfr.GetModel();
            model.VpipPfrDifference = VpipPfrDifference.GetModel();
            model.LimpRange = Limp.GetModel();
            model.HandsRange = Hands.GetModel();

            return model;
        }

        /// <summary>
        /// True only when all four percentage ranges equal Range.ZeroTo100Instance and Hands equals
        /// Range.ZeroToInfInstance; evaluation stops at the first child that differs.
        /// </summary>
        public bool IsDefault()
        {
            return Vpip.GetModel().Equals(Range.ZeroTo100Instance) &&
                   Pfr.GetModel().Equals(Range.ZeroTo100Instance) &&
                   VpipPfrDifference.GetModel().Equals(Range.ZeroTo100Instance) &&
                   Limp.GetModel().Equals(Range.ZeroTo100Instance) &&
                   Hands.GetModel().Equals(Range.ZeroToInfInstance);
        }

        public RangeViewModel Vpip
        {
            get { return _vpip; }
            set
            {
                _vpip = value;
                RaisePropertyChanged(nameof(Vpip));
            }
        }

        public RangeViewModel Pfr
        {
            get { return _pfr; }
            set
            {
                _pfr = value;
                RaisePropertyChanged(nameof(Pfr));
            }
        }

        public RangeViewModel VpipPfrDifference
        {
            get { return _vpipPfrDifference; }
            set
            {
                _vpipPfrDifference = value;
                RaisePropertyChanged(nameof(VpipPfrDifference));
            }
        }

        public RangeViewModel Limp
        {
            get { return _limp; }
            set
            {
                _limp = value;
                RaisePropertyChanged(nameof(Limp));
            }
        }

        public RangeViewModel Hands
        {
            get { return _hands; }
            set
            {
                _hands = value;
                RaisePropertyChanged(nameof(Hands));
            }
        }

        /// <summary>
        /// Listeners receive this view model itself, not the child that changed.
        /// </summary>
        private void OnChanged()
        {
            Changed?.Invoke(this);
        }
    }
}
