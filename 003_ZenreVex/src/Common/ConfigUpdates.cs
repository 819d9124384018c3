// SKELETON
namespace ZenreVex.Common
{
    public class ConfigUpdates { }
}
