// SKELETON
namespace ZenreVex.Config
{
    public class ConfigAutoImport { }
}
