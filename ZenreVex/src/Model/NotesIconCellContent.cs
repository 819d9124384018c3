using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The content of a stats table cell that shows the notes icon.
    /// </summary>
    [ProtoContract]
    public class NotesIconCellContent : ProtoObject
    {
    }
}
