namespace Common
{
    /// <summary>
    /// An item placed in a tree through its parent.
    /// </summary>
    public interface IHasParent
    {
        object Parent { get; }
    }
}
