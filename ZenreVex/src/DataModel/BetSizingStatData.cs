using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// A stat's cases and opportunities for one bet sizing option, with the action profit of its
    /// cases and the hero's next actions.
    /// </summary>
    [ProtoContract]
    public class BetSizingStatData
    {
        [ProtoMember(1)]
        public int Id;
        [ProtoMember(2)]
        public int Cases;
        [ProtoMember(3)]
        public int Opps;
        [ProtoMember(4)]
        public double ActionProfit;
        [ProtoMember(5)]
        public NextHerosActionsStatData NextHerosActions = new NextHerosActionsStatData();

        public BetSizingStatData AddData(BetSizingStatData data)
        {
            Cases += data.Cases;
            Opps += data.Opps;
            ActionProfit += data.ActionProfit;
            NextHerosActions.AddData(data.NextHerosActions);
            return this;
        }

        public BetSizingStatData Clone()
        {
            return new BetSizingStatData { Id = Id }.AddData(this);
        }
    }
}
