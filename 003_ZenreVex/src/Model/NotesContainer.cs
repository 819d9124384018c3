// SKELETON
namespace ZenreVex.Model
{
    public class NotesContainer : global::ZenreVex.Common.ProtoObject { }
}
