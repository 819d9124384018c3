// SKELETON
namespace ZenreVex.Config
{
    public class ConfigCurrencies { }
}
