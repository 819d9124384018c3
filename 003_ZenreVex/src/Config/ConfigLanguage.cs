// SKELETON
namespace ZenreVex.Config
{
    public class ConfigLanguage { }
}
