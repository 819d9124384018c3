using ProtoBuf;

namespace ZenreVex.Poker
{
    /// <summary>
    /// A player as the tracker knows him: a nickname in a room.
    /// </summary>
    [ProtoContract]
    public struct NicknameRoom
    {
        [ProtoMember(1)]
        public string Nickname { get; set; }

        [ProtoMember(2)]
        public Rooms Room { get; set; }

        public override string ToString()
        {
            return Nickname + "," + Room;
        }
    }
}
