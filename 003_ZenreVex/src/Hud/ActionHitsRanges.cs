// SKELETON
namespace ZenreVex.Hud
{
    public class ActionHitsRanges { }
}
