using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// The quick notes on one player.
    /// </summary>
    [ProtoContract]
    public class PlayerQuickNotes
    {
        [ProtoMember(1)]
        public NicknameRoom Player;

        [ProtoMember(2)]
        public List<string> QuickNotes = new List<string>();
    }
}
