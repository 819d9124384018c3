// SKELETON
namespace ZenreVex.Config
{
    public class ConfigReplayer { }
}
