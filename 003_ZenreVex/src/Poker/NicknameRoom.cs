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

        public static bool operator ==(NicknameRoom a, NicknameRoom b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(NicknameRoom a, NicknameRoom b)
        {
            return !a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            return obj is NicknameRoom && ((NicknameRoom)obj).Nickname == Nickname && ((NicknameRoom)obj).Room == Room;
        }

        public override int GetHashCode()
        {
            return (Nickname?.GetHashCode() ?? 0) ^ Room.GetHashCode();
        }

        public override string ToString()
        {
            return Nickname + "," + Room;
        }
    }
}
