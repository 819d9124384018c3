// SKELETON
namespace ZenreVex.Poker
{
    public interface IDrawEvaluate { }
}
