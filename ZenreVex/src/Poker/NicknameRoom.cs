using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Poker
{
    /// <summary>
    /// A player as the tracker knows him: a nickname in a room. As a players provider it gives
    /// just himself.
    /// </summary>
    [ProtoContract]
    public struct NicknameRoom : IPlayersProvider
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

        /// <summary>
        /// Equal only when both the nickname and the room match. Nicknames compare
        /// case-sensitively, by ordinal, so "Bob" and "bob" are different players.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is NicknameRoom && ((NicknameRoom)obj).Nickname == Nickname && ((NicknameRoom)obj).Room == Room;
        }

        public override int GetHashCode()
        {
            // A null nickname hashes as 0. This agrees with Equals, where two null nicknames in
            // the same room are equal.
            return (Nickname?.GetHashCode() ?? 0) ^ Room.GetHashCode();
        }

        public override string ToString()
        {
            return Nickname + "," + Room;
        }

        /// <summary>
        /// As a provider of players, he gives a single one: himself.
        /// </summary>
        public IEnumerable<NicknameRoom> GetPlayers()
        {
            return new[] { this };
        }
    }
}
