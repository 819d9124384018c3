using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// A stat's data split by bet sizing option, one item per option id.
    /// </summary>
    [ProtoContract]
    public class BetSizingDataSet
    {
        [ProtoMember(1)]
        public List<BetSizingStatData> Items = new List<BetSizingStatData>();

        /// <summary>
        /// Counts a hand for the bet sizing option. A case also adds the action profit and, when an
        /// action was hit, the hero's next action: that action as a case, its analog actions as
        /// opportunities (a raise only when one was possible).
        /// </summary>
        public BetSizingDataSet Increment(int id, bool isCase, bool isOpp, ActionTypes hitedActionType, ActionInHand nextHerosAction, double actionProfit)
        {
            var data = GetOrCreate(id);
            data.Cases += isCase ? 1 : 0;
            data.Opps += isOpp ? 1 : 0;
            if (isCase)
            {
                data.ActionProfit += actionProfit;
                if (hitedActionType != ActionTypes.None && nextHerosAction != null)
                {
                    data.NextHerosActions.Increment(nextHerosAction.Type, true, true);
                    foreach (var analog in nextHerosAction.Type.GetAnalogActionTypes())
                    {
                        if (analog != ActionTypes.Raise || nextHerosAction.IsRaisePossible)
                            data.NextHerosActions.Increment(analog, false, true);
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Adds the items of another set; items of the same id are summed, new ids are added as
        /// copies.
        /// </summary>
        public BetSizingDataSet AddData(BetSizingDataSet dataSet)
        {
            foreach (var item in dataSet.Items)
            {
                var same = Items.FirstOrDefault(x => x.Id == item.Id);
                if (same == null)
                    Items.Add(item.Clone());
                else
                    same.AddData(item);
            }
            return this;
        }

        /// <summary>The stat of the option; no cases nor opportunities when it has none.</summary>
        public DataView.StatValue GetStatValue(short id)
        {
            var data = Items.FirstOrDefault(x => x.Id == id);
            return DataView.StatValueHelper.GetStatValue(data?.Cases ?? 0, data?.Opps ?? 0);
        }

        /// <summary>The hero's next actions of the option; null when it has none.</summary>
        public NextHerosActionsStatData GetNexHerosAction(short id)
        {
            return Items.FirstOrDefault(x => x.Id == id)?.NextHerosActions;
        }

        public BetSizingDataSet Clone()
        {
            return new BetSizingDataSet().AddData(this);
        }

        private BetSizingStatData GetOrCreate(int id)
        {
            var data = Items.FirstOrDefault(x => x.Id == id);
            if (data == null)
            {
                data = new BetSizingStatData { Id = id };
                Items.Add(data);
            }
            return data;
        }
    }
}
