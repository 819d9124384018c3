// SKELETON
namespace ZenreVex.Database
{
    public class ConfigPlayersList { }
}
