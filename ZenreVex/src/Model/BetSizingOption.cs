using ProtoBuf;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// A bet sizing filter: an action on a hand stage whose amount and effective stack, in the unit
    /// chosen by ToPot, InBB, InM or ToPrevAction (the first one set wins), fall in the given
    /// ranges.
    /// </summary>
    [ProtoContract]
    public class BetSizingOption
    {
        [ProtoMember(1)]
        public ActionTypes ActionType;
        [ProtoMember(2)]
        public HandStage HandStage;
        [ProtoMember(3)]
        public Range AmountRange;
        [ProtoMember(4)]
        public Range StacksizeToXRange;
        /// <summary>
        /// Only almost all-in actions match.
        /// </summary>
        [ProtoMember(5)]
        public bool IsAllin;
        /// <summary>
        /// Almost all-in actions never match.
        /// </summary>
        [ProtoMember(6)]
        public bool NotAllin;
        [ProtoMember(7)]
        public bool ToPot;
        [ProtoMember(8)]
        public bool InBB;
        [ProtoMember(9)]
        public bool InM;
        [ProtoMember(10)]
        public bool ToPrevAction;
        /// <summary>Names the option in the bet sizing stats.</summary>
        [ProtoMember(11)]
        public short IdShort;

        /// <summary>The name the user gave the option in the filter editor, if any.</summary>
        [ProtoMember(12)]
        public string UserDescription;

        /// <summary>The user's name for the option, else one such as "Raise Preflop 2-3 BB".</summary>
        public string Description
        {
            get { return UserDescription ?? DefaultDescription; }
            set { UserDescription = value == DefaultDescription ? null : value; }
        }

        private string DefaultDescription => ActionType + " " + HandStage + " " + AmountRange?.Left + "-" + AmountRange?.Right
            + (ToPot ? " to pot" : InBB ? " BB" : InM ? " M" : ToPrevAction ? " to previous action" : null)
            + (IsAllin ? ", all-in" : NotAllin ? ", not all-in" : null);
    }
}
