// SKELETON
namespace ZenreVex.DataView
{
    public class ConfigPopupsOnStats { }
}
