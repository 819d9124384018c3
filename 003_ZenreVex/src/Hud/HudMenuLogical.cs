using ZenreVex.DataView;

namespace ZenreVex.Hud
{
    /// <summary>
    /// The menu of a HUD on a table; HudMenuMoved tells how far it was dragged.
    /// </summary>
    public class HudMenuLogical : FrameworkElementLogical
    {
    }
}
