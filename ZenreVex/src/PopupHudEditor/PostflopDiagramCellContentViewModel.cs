using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content showing a postflop (activity) diagram of a filter's hands; usually a merged
    /// cell of several columns and rows.
    /// </summary>
    public class PostflopDiagramCellContentViewModel : CellContentViewModel<PostflopDiagramCellContent>, IFilterContainer
    {
        /// <param name="isNew">True for a diagram the user adds; it comes with its options already
        /// set, so nothing more is applied.</param>
        public PostflopDiagramCellContentViewModel(PostflopDiagramCellContent model, object parent, UndoRedoManager undoRedoManager, bool isNew)
            : base(model, undoRedoManager, parent)
        {
        }

        public int FilterId
        {
            get => Model.FilterId;
            set => Model.FilterId = value;
        }
    }
}
