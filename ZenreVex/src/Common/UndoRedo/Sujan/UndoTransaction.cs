namespace ZenreVex.Common.UndoRedo.Sujan
{
    /// <summary>
    /// Groups the operations pushed to a step manager until it is disposed into one step, as
    /// Zenmenia's transaction does, for code written against this namespace.
    /// </summary>
    public class UndoTransaction : Zenmenia.UndoTransaction
    {
        public UndoTransaction(Zenmenia.UndoRedoManager undoRedoManager, string name = null)
            : base(undoRedoManager, name)
        {
        }
    }
}
