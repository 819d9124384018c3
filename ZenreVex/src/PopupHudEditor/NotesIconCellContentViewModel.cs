using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content showing the notes icon, whose tooltip on the HUD shows the player's notes.
    /// </summary>
    public class NotesIconCellContentViewModel : CellContentViewModel<NotesIconCellContent>
    {
        public NotesIconCellContentViewModel(NotesIconCellContent model, UndoRedoManager undoRedoManager, object parent)
            : base(model, undoRedoManager, parent)
        {
        }
    }
}
