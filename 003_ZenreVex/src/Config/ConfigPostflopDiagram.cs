// SKELETON
namespace ZenreVex.Config
{
    public class ConfigPostflopDiagram { }
}
