// SKELETON
namespace ZenreVex.DataView
{
    public class NotesIconViewLogical { }
}
