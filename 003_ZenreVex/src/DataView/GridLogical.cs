// SKELETON
namespace ZenreVex.DataView
{
    public class GridLogical : FrameworkElementLogical { }
}
