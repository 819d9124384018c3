// SKELETON
namespace ZenreVex.DataView
{
    public class PreflopDiagramCellRenderData { }
}
