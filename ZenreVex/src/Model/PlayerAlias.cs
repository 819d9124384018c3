/*
 * A protobuf-serialized alias that groups nickname and room entries under one name. Equality
 * compares Id only, and ToString appends the player count unless there is exactly one player.
 */
using ProtoBuf;
using System.Collections.Generic;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class PlayerAlias : MultiEntity, IPlayersProvider, System.IEquatable<PlayerAlias>
    {
        [ProtoMember(1)] public List<NicknameRoom> Players;

        public bool Equals(PlayerAlias other)
        {
            return other.Id == this.Id;
        }

        public override string ToString()
        {
            if (Players.Count == 1)
                return Name;
            return $"{Name} ({Players.Count})";
        }

        public IEnumerable<NicknameRoom> GetPlayers()
        {
            return Players;
        }
    }
}
