// SKELETON
namespace ZenreVex.DataView
{
    public class DrawnElementEventArgs { }
}
