// SKELETON
namespace ZenreVex.Config
{
    public class ConfigLogging { }
}
