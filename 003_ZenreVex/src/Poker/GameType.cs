using ProtoBuf;

namespace ZenreVex.Poker
{
    /// <summary>
    /// What makes a hand belong to a game type option.
    /// </summary>
    [ProtoContract]
    public class GameType
    {
        [ProtoMember(1)]
        public bool IsTourney;
    }
}
