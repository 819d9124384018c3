using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A stat page item holding a preflop diagram.
    /// </summary>
    public class PreflopDiagramPageItemViewModel : StatPageItemViewModel
    {
        public PreflopDiagramPageItemViewModel(StatPageItem model, PreflopDiagramViewModel content, UndoRedoManager undoRedoManager, object parent)
            : base(model, content, undoRedoManager, parent)
        {
        }
    }
}
