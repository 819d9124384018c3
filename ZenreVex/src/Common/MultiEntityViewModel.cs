using global::Common;

namespace ZenreVex.Common
{
    /// <summary>
    /// A view model over one of several entities of a kind (a filter in a list, a report among reports).
    /// </summary>
    public class MultiEntityViewModel<T> : ViewModelBase<T>
    {
        public MultiEntityViewModel()
        {
        }

        public MultiEntityViewModel(T entity, bool setModel = true, object parent = null)
            : base(entity, setModel, parent)
        {
        }
    }
}
