// SKELETON
namespace ZenreVex.Hud
{
    public class HudMenuLogical { }
}
