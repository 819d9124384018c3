// SKELETON
namespace ZenreVex.Hud
{
    public class HudData { }
}
