namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// An editor item with display options, marked when they are not the default ones.
    /// </summary>
    public interface IHasDisplayOptionsViewModel
    {
        bool IsDisplayOptionsMarkerShown { get; set; }
    }
}
