// SKELETON
namespace ZenreVex.Hud
{
    public class ExpirableHashSet<T> { }
}
