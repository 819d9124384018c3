using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The place where a player's notes are shown.
    /// </summary>
    [ProtoContract]
    public class NotesContainer : ProtoObject
    {
    }
}
