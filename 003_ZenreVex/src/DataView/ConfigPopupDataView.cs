// SKELETON
namespace ZenreVex.DataView
{
    public class ConfigPopupDataView { }
}
