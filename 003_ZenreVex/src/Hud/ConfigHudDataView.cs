// SKELETON
namespace ZenreVex.Hud
{
    public class ConfigHudDataView { }
}
