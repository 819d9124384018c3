// SKELETON
namespace ZenreVex.Model
{
    public class NotesIconCellContent : global::ZenreVex.Common.ProtoObject { }
}
