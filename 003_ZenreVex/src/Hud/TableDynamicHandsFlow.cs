// SKELETON
namespace ZenreVex.Hud
{
    public class TableDynamicHandsFlow { }
}
