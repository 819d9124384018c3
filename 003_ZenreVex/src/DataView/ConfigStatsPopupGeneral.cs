// SKELETON
namespace ZenreVex.DataView
{
    public class ConfigStatsPopupGeneral { }
}
