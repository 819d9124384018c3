/*
 * A view model mirrors a FilterStatRange for editing. SetModel copies the model's range, minimum
 * count and filter reference into bindable properties. GetModel writes them back into the given
 * model instance and returns it. Each setter raises PropertyChanged with the property's name.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public class FilterStatRangeViewModel : ViewModelBase<FilterStatRange>
    {
        private RangeViewModel range;

        private int minOpportuniesCount;

        private SelectableMultiEntityViewModel<Filter> filter;

        public FilterStatRangeViewModel(FilterStatRange model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }

        public override void SetModel(FilterStatRange model)
        {
            // The second argument is the range of a newly constructed FilterStatRange, i.e. its
            // default values. An infinite right bound is turned off.
            Range = new RangeViewModel(model.Range, new FilterStatRange().Range) { IsRightInfinityPossible = false };
            MinOpportuniesCount = model.MinOpportuniesCount;
            // The stored id is resolved to a Filter entity through GetEntity before it is wrapped.
            Filter = new SelectableMultiEntityViewModel<Filter>(model.FilterId.GetEntity<Filter>());
        }

        public override FilterStatRange GetModel(FilterStatRange model)
        {
            model.Range = Range.GetModel();
            model.MinOpportuniesCount = MinOpportuniesCount;
            // With no filter selected, GetModel yields null, and FilterId is stored as 0.
            model.FilterId = Filter.GetModel()?.Id ?? 0;
            return model;
        }

        public RangeViewModel Range
        {
            get { return this.range; }
            set
            {
                this.range = value;
                this.RaisePropertyChanged("Range");
            }
        }

        public int MinOpportuniesCount
        {
            get { return this.minOpportuniesCount; }
            set
            {
                this.minOpportuniesCount = value;
                this.RaisePropertyChanged("MinOpportuniesCount");
            }
        }

        public SelectableMultiEntityViewModel<Filter> Filter
        {
            get { return this.filter; }
            set
            {
                this.filter = value;
                this.RaisePropertyChanged("Filter");
            }
        }
    }
}
