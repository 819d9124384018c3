namespace ZenreVex.Common
{
    /// <summary>
    /// An editor item that can be selected.
    /// </summary>
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
