// SKELETON
namespace ZenreVex.DataView
{
    public class MainPopupLogical { }
}
