using global::Common;

namespace ZenreVex.Common
{
    /// <summary>
    /// The entity chosen in a selector; GetModel returns it, or null when none is chosen.
    /// </summary>
    public class SelectableMultiEntityViewModel<T> : ViewModelBase<T>
    {
        public SelectableMultiEntityViewModel(T entity, bool setModel = true, object parent = null)
            : base(entity, setModel, parent)
        {
        }

        /// <summary>
        /// The id of the chosen entity, 0 when none is chosen.
        /// </summary>
        public int GetId()
        {
            return (GetModel() as MultiEntity)?.Id ?? 0;
        }
    }
}
