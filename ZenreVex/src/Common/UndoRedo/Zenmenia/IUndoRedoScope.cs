namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    /// <summary>
    /// A part of an editor that keeps its own undo/redo history.
    /// </summary>
    public interface IUndoRedoScope
    {
        UndoRedoManager UndoRedoManager { get; set; }
    }
}
