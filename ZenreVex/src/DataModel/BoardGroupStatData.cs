using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// A stat's cases and opportunities on the boards of one board group, with the action profit
    /// of its cases and the hero's next actions.
    /// </summary>
    [ProtoContract]
    public class BoardGroupStatData
    {
        [ProtoMember(1)]
        public ushort BoardGroupId;
        [ProtoMember(2)]
        public ushort Cases;
        [ProtoMember(3)]
        public ushort Opportunites;
        [ProtoMember(4)]
        public double ActionProfit;
        [ProtoMember(5)]
        public NextHerosActionsStatData NextHerosActions;

        /// <summary>
        /// Gets the hero's next actions of this group, creating them if there are none yet.
        /// </summary>
        public NextHerosActionsStatData GetNextHerosActionsStatData()
        {
            if (NextHerosActions == null)
                NextHerosActions = new NextHerosActionsStatData();
            return NextHerosActions;
        }

        /// <summary>
        /// Adds the counts of another group's data; the group id stays as it is.
        /// </summary>
        public BoardGroupStatData AddData(BoardGroupStatData data)
        {
            Cases += data.Cases;
            Opportunites += data.Opportunites;
            ActionProfit += data.ActionProfit;
            if (data.NextHerosActions != null)
                GetNextHerosActionsStatData().AddData(data.NextHerosActions);
            return this;
        }

        public BoardGroupStatData Clone()
        {
            return new BoardGroupStatData
            {
                BoardGroupId = BoardGroupId,
                Cases = Cases,
                Opportunites = Opportunites,
                ActionProfit = ActionProfit,
                NextHerosActions = NextHerosActions?.Clone()
            };
        }
    }
}
