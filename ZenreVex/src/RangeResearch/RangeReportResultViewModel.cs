using System.Collections.Generic;
using System.Linq;
using Common;

namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// The result tab of a range report: the players found and the hands they played in the
    /// report's game type.
    /// </summary>
    public class RangeReportResultViewModel : ObservableObject
    {
        private bool _isSelected;

        public RangeReportResultViewModel(RangeReportResult result)
        {
            Players = result.Data?.Players.Select(x => x.ToString()).ToList() ?? new List<string>();
            HandsCount = result.Data?.Data?.Psd.GetGameTypeData(result.Data.Data.GameTypeId)?.HandsCount ?? 0;
        }

        public List<string> Players { get; }

        public int HandsCount { get; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }
    }
}
