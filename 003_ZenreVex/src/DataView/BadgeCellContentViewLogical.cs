// SKELETON
namespace ZenreVex.DataView
{
    public class BadgeCellContentViewLogical { }
}
