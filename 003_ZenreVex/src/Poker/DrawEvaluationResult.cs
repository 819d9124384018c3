// SKELETON
namespace ZenreVex.Poker
{
    public class DrawEvaluationResult { }
}
