using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// The notes on one player.
    /// </summary>
    [ProtoContract]
    public class PlayerNotes
    {
        [ProtoMember(1)]
        public NicknameRoom Player;

        [ProtoMember(2)]
        public List<string> Notes = new List<string>();

        /// <summary>
        /// The rich note with its hands, as written in the notes window; null for notes that only
        /// have their lines.
        /// </summary>
        [ProtoMember(3)]
        public NoteBoxData NoteBoxData;
    }
}
