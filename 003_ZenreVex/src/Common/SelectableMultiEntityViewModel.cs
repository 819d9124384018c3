using global::Common;

namespace ZenreVex.Common
{
    /// <summary>
    /// The entity chosen in a selector; GetModel returns it, or null when none is chosen.
    /// </summary>
    public class SelectableMultiEntityViewModel<T> : ViewModelBase<T>
    {
        public SelectableMultiEntityViewModel(T entity)
            : base(entity, true, null)
        {
        }
    }
}
