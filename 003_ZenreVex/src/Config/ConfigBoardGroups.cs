// SKELETON
namespace ZenreVex.Config
{
    public class ConfigBoardGroups { }
}
