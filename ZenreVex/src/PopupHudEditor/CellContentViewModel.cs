using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content edited as its model alone (notes icon, hands counter, nickname, win rate,
    /// postflop diagram): the model is kept and stored as it is.
    /// </summary>
    public class CellContentViewModel<T> : ViewModelBase<T> where T : ProtoObject
    {
        public readonly UndoRedoManager UndoRedoManager;

        public CellContentViewModel(T model, UndoRedoManager undoRedoManager, object parent)
            : base(model, true, parent)
        {
            UndoRedoManager = undoRedoManager;
        }
    }
}
