// SKELETON
namespace ZenreVex.Model
{
    public class StatisticalExpression { }
}
