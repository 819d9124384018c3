// SKELETON
namespace ZenreVex.DataView
{
    public class TextCellContentViewLogical : FrameworkElementLogical { }
}
