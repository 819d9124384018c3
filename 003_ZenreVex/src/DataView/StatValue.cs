// SKELETON
namespace ZenreVex.DataView
{
    public class StatValue { }
}
