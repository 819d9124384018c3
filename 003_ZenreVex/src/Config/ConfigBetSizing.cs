// SKELETON
namespace ZenreVex.Config
{
    public class ConfigBetSizing { }
}
