// SKELETON
namespace ZenreVex.Config
{
    public class ConfigPreflopDiagram { }
}
