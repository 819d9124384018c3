using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// What a street of a filter asks of the players and the pot at its start; a null range asks
    /// nothing.
    /// </summary>
    [ProtoContract]
    public class StreetDetails
    {
        [ProtoMember(1)]
        public Range InitialPlayersCountRange;
        [ProtoMember(2)]
        public Range InitialPotRange;
    }
}
