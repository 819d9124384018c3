// SKELETON
namespace ZenreVex.Hud
{
    public class HudBaseController { }
}
