// SKELETON
namespace ZenreVex.DataView
{
    public class StatNoteMarkerVisibilityController { }
}
