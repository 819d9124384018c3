using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// A kind of game that the user keeps statistics for apart from the others.
    /// </summary>
    [ProtoContract]
    public class GameTypeOption
    {
        [ProtoMember(1)]
        public int Id;
        [ProtoMember(2)]
        public GameType GameType = new GameType();
        [ProtoMember(3)]
        public int HudProfileId;
        [ProtoMember(4)]
        public int PopupProfileId;

        /// <summary>
        /// The game type, as the switch dialog lists it.
        /// </summary>
        public override string ToString()
        {
            return GameType.ToString();
        }
    }
}
