// SKELETON
namespace ZenreVex.Import
{
    public class ConfigHeronames { }
}
