using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// What followed the filtered situation: the hero's next actions and the villains' next
    /// actions, each as cases and opportunities per action type.
    /// </summary>
    [ProtoContract]
    public class NextActionStatDataSet
    {
        [ProtoMember(1)]
        public NextHerosActionsStatData HerosActions = new NextHerosActionsStatData();
        [ProtoMember(2)]
        public NextHerosActionsStatData VillainsActions = new NextHerosActionsStatData();

        /// <summary>
        /// Counts a case and/or an opportunity of the action type, for the hero when isHero is true
        /// and for the villains otherwise.
        /// </summary>
        public NextActionStatDataSet Increment(bool isHero, ActionTypes actionType, bool isCase, bool isOpp)
        {
            (isHero ? HerosActions : VillainsActions).Increment(actionType, isCase, isOpp);
            return this;
        }

        public NextActionStatDataSet AddData(NextActionStatDataSet data)
        {
            HerosActions.AddData(data.HerosActions);
            VillainsActions.AddData(data.VillainsActions);
            return this;
        }

        public NextActionStatDataSet Clone()
        {
            return new NextActionStatDataSet().AddData(this);
        }
    }
}
