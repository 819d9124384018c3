// SKELETON
namespace ZenreVex.Hud
{
    public class HudManager { }
}
