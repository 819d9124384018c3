// SKELETON
namespace ZenreVex.Hud
{
    public class HandAnalyzer { }
}
