// SKELETON
namespace ZenreVex.DataView
{
    public class PopupWindow { }
}
