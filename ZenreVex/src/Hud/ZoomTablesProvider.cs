namespace ZenreVex.Hud
{
    /// <summary>
    /// The zoom tables of the HUD; HudModule registers it, and nothing asks it anything yet.
    /// </summary>
    public class ZoomTablesProvider
    {
    }
}
