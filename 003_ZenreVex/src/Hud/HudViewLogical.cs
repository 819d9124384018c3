// SKELETON
namespace ZenreVex.Hud
{
    public class HudViewLogical { }
}
