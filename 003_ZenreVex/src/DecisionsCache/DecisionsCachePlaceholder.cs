// SKELETON
namespace ZenreVex.DecisionsCache
{
    public static class DecisionsCachePlaceholder { }
}
