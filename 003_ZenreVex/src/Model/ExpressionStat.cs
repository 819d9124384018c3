// SKELETON
namespace ZenreVex.Model
{
    public class ExpressionStat { }
}
