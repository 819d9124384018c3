namespace ZenreVex.Model
{
    /// <summary>
    /// A colour that marks a kind of player.
    /// </summary>
    public class ColorMarker
    {
    }
}
