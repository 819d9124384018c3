using System.Linq;
using ProtoBuf;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;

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

        [ProtoMember(2)]
        public bool IsCash;

        [ProtoMember(3)]
        public bool IsNoLimit;

        [ProtoMember(4)]
        public bool IsLimit;

        [ProtoMember(5)]
        public bool IsPotLimit;

        [ProtoMember(6)]
        public bool IsNoLimitOrPotLimit;

        [ProtoMember(7)]
        public bool IsZoom;

        [ProtoMember(8)]
        public bool IsCap;

        /// <summary>
        /// How many players were dealt in.
        /// </summary>
        [ProtoMember(9)]
        public Range PlayersInHandRange = Range.ZeroToInf;

        /// <summary>
        /// The size of the big blind.
        /// </summary>
        [ProtoMember(10)]
        public Range BBAmountRange = Range.ZeroToInf;

        /// <summary>
        /// The hand fits when it is what each flag set asks (a flag not set asks nothing) and its
        /// players dealt in and big blind are in their ranges.
        /// </summary>
        public bool Fits(Hand hand)
        {
            return (!IsTourney || hand.IsTourney) && (!IsCash || !hand.IsTourney) &&
                   (!IsNoLimit || !hand.IsLimit && !hand.IsPotLimit) && (!IsLimit || hand.IsLimit) &&
                   (!IsPotLimit || hand.IsPotLimit) && (!IsNoLimitOrPotLimit || !hand.IsLimit) &&
                   (!IsZoom || hand.IsZoom) && (!IsCap || hand.IsCap) &&
                   PlayersInHandRange.Contains(hand.ActivePlayersCount) && BBAmountRange.Contains(hand.BBAmount);
        }

        /// <summary>
        /// The flags set, e.g. "Cash, No limit"; the ranges are left out.
        /// </summary>
        public override string ToString()
        {
            return string.Join(", ", new[]
            {
                (IsCash, Properties.Config.Cash), (IsTourney, Properties.Config.Tourney), (IsNoLimit, Properties.Config.NoLimit),
                (IsLimit, Properties.Config.Limit), (IsPotLimit, Properties.Config.PotLimit), (IsNoLimitOrPotLimit, Properties.Config.NoLimitOrPotLimit),
                (IsZoom, Properties.Config.Zoom), (IsCap, Properties.Config.Cap)
            }.Where(x => x.Item1).Select(x => x.Item2));
        }

        /// <summary>
        /// Game types are equal when they ask the same of a hand.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is GameType other && other.IsTourney == IsTourney && other.IsCash == IsCash &&
                   other.IsNoLimit == IsNoLimit && other.IsLimit == IsLimit && other.IsPotLimit == IsPotLimit &&
                   other.IsNoLimitOrPotLimit == IsNoLimitOrPotLimit && other.IsZoom == IsZoom && other.IsCap == IsCap &&
                   Equals(other.PlayersInHandRange, PlayersInHandRange) && Equals(other.BBAmountRange, BBAmountRange);
        }

        public override int GetHashCode()
        {
            return IsTourney.GetHashCode();
        }
    }
}
