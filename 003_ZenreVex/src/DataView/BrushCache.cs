// SKELETON
namespace ZenreVex.DataView
{
    public class BrushCache { }
}
