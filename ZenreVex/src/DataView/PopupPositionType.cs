namespace ZenreVex.DataView
{
    /// <summary>
    /// Where a popup opens.
    /// </summary>
    public enum PopupPositionType
    {
        /// <summary>
        /// Beside the mouse, where the window was placed before it is shown.
        /// </summary>
        MousePosition
    }
}
