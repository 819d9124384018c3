// SKELETON
namespace ZenreVex.Config
{
    public class ConfigDbServer { }
}
