using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content counting the hands of the player that hit a filter.
    /// </summary>
    public class HandsCounterCellContentViewModel : CellContentViewModel<HandsCounterCellContent>, IFilterContainer
    {
        public HandsCounterCellContentViewModel(HandsCounterCellContent model, UndoRedoManager undoRedoManager, object parent)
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
