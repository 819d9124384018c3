// SKELETON
namespace ZenreVex.Hud
{
    public class ZoomTablesProvider { }
}
