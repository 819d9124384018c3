using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The place where a player's notes are shown: the notes of the note group it names.
    /// </summary>
    [ProtoContract]
    public class NotesContainer : ProtoObject
    {
        [ProtoMember(1)]
        public string NoteGroupTitle;
    }
}
