// SKELETON
namespace ZenreVex.Import
{
    public class ConfigImport { }
}
