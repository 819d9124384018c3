// SKELETON
namespace ZenreVex.Hud
{
    public class ConfigHudDeltas { }
}
