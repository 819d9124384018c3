namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    /// <summary>
    /// An operation that takes back a change made on the context.
    /// </summary>
    public delegate void UndoRedoOperation<T>(T context);
}
