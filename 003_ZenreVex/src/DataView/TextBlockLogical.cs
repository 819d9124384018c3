// SKELETON
namespace ZenreVex.DataView
{
    public class TextBlockLogical : FrameworkElementLogical { }
}
