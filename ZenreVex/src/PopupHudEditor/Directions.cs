namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// The side of a table that is dragged to resize it.
    /// </summary>
    public enum Directions
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
