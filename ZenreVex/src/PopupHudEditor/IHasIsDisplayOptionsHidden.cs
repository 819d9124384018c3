namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// An editor item whose display options may be hidden (set by LockConfig).
    /// </summary>
    public interface IHasIsDisplayOptionsHidden
    {
        bool IsDisplayOptionsHidden { get; set; }
    }
}
