// SKELETON
namespace ZenreVex.Config
{
    public class ConfigColorMarkers { }
}
