// SKELETON
namespace ZenreVex.Config
{
    public class ConfigHudGeneral { }
}
