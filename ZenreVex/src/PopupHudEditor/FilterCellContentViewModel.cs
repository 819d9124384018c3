using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content showing a filter's stat.
    /// </summary>
    public class FilterCellContentViewModel : StatCellContentViewModel<Filter>, IFilterContainer
    {
        public FilterCellContentViewModel(StatCellContent<Filter> model, UndoRedoManager undoRedoManager, object parent)
            : base(model, undoRedoManager, parent)
        {
        }

        /// <summary>
        /// This is the id that IFilterContainer sees. It reads and writes EntityId, so the two
        /// values never differ.
        /// </summary>
        public int FilterId
        {
            get => EntityId;
            set => EntityId = value;
        }
    }
}
