// SKELETON
namespace ZenreVex.Model
{
    public class PlayerColorMarker { }
}
