namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// A part of the filter editor (tab, row, operator) that the user can select.
    /// </summary>
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
