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

        /// <summary>
        /// Game types are equal when they ask the same of a hand.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is GameType other && other.IsTourney == IsTourney;
        }

        public override int GetHashCode()
        {
            return IsTourney.GetHashCode();
        }
    }
}
