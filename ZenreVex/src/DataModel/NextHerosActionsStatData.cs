using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// Cases and opportunities of each action a player made next: how often he folded, called,
    /// raised, checked or bet when he could.
    /// </summary>
    [ProtoContract]
    public class NextHerosActionsStatData
    {
        /// <summary>
        /// ProtoMember numbers are the serialized field tags. Renumbering or reusing one breaks
        /// reading data already stored.
        /// </summary>
        [ProtoMember(1)]
        public int FoldCases;
        [ProtoMember(2)]
        public int FoldOpps;
        [ProtoMember(3)]
        public int CallCases;
        [ProtoMember(4)]
        public int CallOpps;
        [ProtoMember(5)]
        public int RaiseCases;
        [ProtoMember(6)]
        public int RaiseOpps;
        [ProtoMember(7)]
        public int CheckCases;
        [ProtoMember(8)]
        public int CheckOpps;
        [ProtoMember(9)]
        public int BetCases;
        [ProtoMember(10)]
        public int BetOpps;

        /// <summary>
        /// Computed on each read from the counters and not serialized, since only ProtoMember
        /// fields are.
        /// </summary>
        public DataView.StatValue HeroFoldsValue => DataView.StatValueHelper.GetStatValue(FoldCases, FoldOpps);
        public DataView.StatValue HeroCallsValue => DataView.StatValueHelper.GetStatValue(CallCases, CallOpps);
        public DataView.StatValue HeroRaisesValue => DataView.StatValueHelper.GetStatValue(RaiseCases, RaiseOpps);
        public DataView.StatValue HeroChecksValue => DataView.StatValueHelper.GetStatValue(CheckCases, CheckOpps);
        public DataView.StatValue HeroBetsValue => DataView.StatValueHelper.GetStatValue(BetCases, BetOpps);

        /// <summary>
        /// Counts a case and/or an opportunity of the action type. ActionTypes.None has no counter
        /// and changes nothing.
        /// </summary>
        public NextHerosActionsStatData Increment(ActionTypes actionType, bool isCase, bool isOpp)
        {
            // A case and an opportunity are counted independently. With both false, nothing
            // changes.
            int c = isCase ? 1 : 0;
            int o = isOpp ? 1 : 0;
            // Values other than these five fall through and leave every counter as it was.
            switch (actionType)
            {
                case ActionTypes.Fold:
                    FoldCases += c;
                    FoldOpps += o;
                    break;
                case ActionTypes.Call:
                    CallCases += c;
                    CallOpps += o;
                    break;
                case ActionTypes.Raise:
                    RaiseCases += c;
                    RaiseOpps += o;
                    break;
                case ActionTypes.Check:
                    CheckCases += c;
                    CheckOpps += o;
                    break;
                case ActionTypes.Bet:
                    BetCases += c;
                    BetOpps += o;
                    break;
            }
            // Returns this, so calls chain: data.Increment(Fold, true, true).Increment(Call,
            // false, true).
            return this;
        }

        /// <summary>
        /// Adds every counter of data into this instance in place. data must not be null. In the
        /// default unchecked context, a sum past int.MaxValue wraps.
        /// </summary>
        public NextHerosActionsStatData AddData(NextHerosActionsStatData data)
        {
            FoldCases += data.FoldCases;
            FoldOpps += data.FoldOpps;
            CallCases += data.CallCases;
            CallOpps += data.CallOpps;
            RaiseCases += data.RaiseCases;
            RaiseOpps += data.RaiseOpps;
            CheckCases += data.CheckCases;
            CheckOpps += data.CheckOpps;
            BetCases += data.BetCases;
            BetOpps += data.BetOpps;
            return this;
        }

        public NextHerosActionsStatData Clone()
        {
            // Adding this to a fresh all-zero instance gives an independent copy, because every
            // field is an int.
            return new NextHerosActionsStatData().AddData(this);
        }
    }
}
