// SKELETON
namespace ZenreVex.Hud
{
    public class FindTableDynamic { }
}
