using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A stat page item holding a stats table.
    /// </summary>
    public class StatsTablePageItemViewModel : StatPageItemViewModel
    {
        public StatsTablePageItemViewModel(StatPageItem model, StatsTableViewModel content, UndoRedoManager undoRedoManager, object parent)
            : base(model, content, undoRedoManager, parent)
        {
        }
    }
}
