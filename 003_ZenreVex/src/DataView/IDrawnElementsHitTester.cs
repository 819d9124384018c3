// SKELETON
namespace ZenreVex.DataView
{
    public interface IDrawnElementsHitTester { }
}
