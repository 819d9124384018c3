// SKELETON
namespace ZenreVex.DataView
{
    public class BorderLogical : FrameworkElementLogical { }
}
