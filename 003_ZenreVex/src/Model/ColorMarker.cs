// SKELETON
namespace ZenreVex.Model
{
    public class ColorMarker { }
}
