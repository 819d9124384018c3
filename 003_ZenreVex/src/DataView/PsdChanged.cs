// SKELETON
namespace ZenreVex.DataView
{
    public class PsdChanged { }
}
