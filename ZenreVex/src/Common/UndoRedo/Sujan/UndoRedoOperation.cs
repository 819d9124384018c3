namespace ZenreVex.Common.UndoRedo.Sujan
{
    /// <summary>
    /// An operation that takes back a change made on the target; obj is a state object passed
    /// with it, or null.
    /// </summary>
    public delegate void UndoRedoOperation<T>(T target, object obj);
}
