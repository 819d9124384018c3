/*
 * Holds a FiltersMaintainaceViewModel and raises a change notification whenever that child view
 * model is replaced, so bindings pick up the new instance.
 */
using Common;

namespace ZenreVex.Config
{
    public class ConfigMaintainanceViewModel : ObservableObject
    {
        private FiltersMaintainaceViewModel _filtersMaintainance;
        public FiltersMaintainaceViewModel FiltersMaintainance
        {
            get { return _filtersMaintainance; }
            set
            {
                _filtersMaintainance = value;
                RaisePropertyChanged("FiltersMaintainance");
            }
        }
    }
}
