// SKELETON
namespace ZenreVex.DataView
{
    public class StackingGrid { }
}
