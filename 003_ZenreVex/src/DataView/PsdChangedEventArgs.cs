// SKELETON
namespace ZenreVex.DataView
{
    public class PsdChangedEventArgs { }
}
