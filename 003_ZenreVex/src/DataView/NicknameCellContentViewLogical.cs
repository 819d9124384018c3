// SKELETON
namespace ZenreVex.DataView
{
    public class NicknameCellContentViewLogical { }
}
