// SKELETON
namespace ZenreVex.DataView
{
    public class StatPopupView { }
}
