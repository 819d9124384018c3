using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// One action a filter asks for, made by the player or by a villain from the given positions.
    /// </summary>
    [ProtoContract]
    public class ActionInFilter
    {
        [ProtoMember(1)]
        public bool IsPlayersAction;
        [ProtoMember(2)]
        public Positions Positions;

        public bool IsVillainsAction => !IsPlayersAction;
    }
}
