using ProtoBuf;

namespace ZenreVex.Common
{
    /// <summary>
    /// Ranges of a player's base stats: VPIP, PFR, their difference and limp in percent, and his
    /// hands count. By default every range lets every player through.
    /// </summary>
    [ProtoContract]
    public class BaseStatsRange
    {
        [ProtoMember(1)]
        public Range VpipRange = Range.ZeroTo100;
        [ProtoMember(2)]
        public Range PfrRange = Range.ZeroTo100;
        [ProtoMember(3)]
        public Range VpipPfrDifference = Range.ZeroTo100;
        [ProtoMember(4)]
        public Range LimpRange = Range.ZeroTo100;
        [ProtoMember(5)]
        public Range HandsRange = Range.ZeroToInf;

        /// <summary>
        /// Whether every stat falls in its range; the ends count as inside.
        /// </summary>
        public bool Contains(double vpip, double pfr, double limp, int hands)
        {
            return VpipRange.Contains(vpip) && PfrRange.Contains(pfr) && VpipPfrDifference.Contains(vpip - pfr)
                   && LimpRange.Contains(limp) && HandsRange.Contains(hands);
        }
    }
}
