// SKELETON
namespace ZenreVex.ParseAndProcess
{
    public static class HandStrengthExpressionHelper { }
}
