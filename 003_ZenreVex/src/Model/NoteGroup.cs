// SKELETON
namespace ZenreVex.Model
{
    public class NoteGroup { }
}
