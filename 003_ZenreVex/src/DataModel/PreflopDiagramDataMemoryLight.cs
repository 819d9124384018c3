using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// Hands of a preflop stat by their cell in the 13x13 grid, kept as small structs, plus how
    /// often the player raised and called when he could.
    /// </summary>
    [ProtoContract]
    public class PreflopDiagramDataMemoryLight
    {
        [ProtoMember(1)]
        public List<PreflopCellData> PreflopCellDatas = new List<PreflopCellData>();
        [ProtoMember(2)]
        public int RaiseCases;
        [ProtoMember(3)]
        public int RaiseOpps;
        [ProtoMember(4)]
        public int CallCases;
        [ProtoMember(5)]
        public int CallOpps;

        /// <summary>
        /// Adds the hand to the cell of its pocket cards. With insert false the hand counts in its
        /// cell but its id is not kept (stored as 0).
        /// </summary>
        public void AddHand(PocketCards pocketCards, int handId, bool insert, bool isVsHero, ushort dateHash, bool isRaise, int betSizingId, double actionProfit)
        {
            PreflopCellDatas.Add(new PreflopCellData
            {
                HandId = insert ? handId : 0,
                CellNmb = (short)pocketCards.GetPreflopCellNmb(),
                DateHash = dateHash,
                IsRaise = isRaise,
                IsVsHero = isVsHero,
                BetSizingId = betSizingId,
                ActionProfit = (float)actionProfit
            });
        }

        public void IncrementRaiseStat(bool isCase, bool isOpp)
        {
            RaiseCases += isCase ? 1 : 0;
            RaiseOpps += isOpp ? 1 : 0;
        }

        public void IncrementCallStat(bool isCase, bool isOpp)
        {
            CallCases += isCase ? 1 : 0;
            CallOpps += isOpp ? 1 : 0;
        }

        public PreflopDiagramDataMemoryLight AddData(PreflopDiagramDataMemoryLight data)
        {
            PreflopCellDatas.AddRange(data.PreflopCellDatas);
            RaiseCases += data.RaiseCases;
            RaiseOpps += data.RaiseOpps;
            CallCases += data.CallCases;
            CallOpps += data.CallOpps;
            return this;
        }

        public PreflopDiagramDataMemoryLight Clone()
        {
            return new PreflopDiagramDataMemoryLight().AddData(this);
        }

        /// <summary>
        /// True when no hand is on the diagram.
        /// </summary>
        public bool IsEmpty()
        {
            return PreflopCellDatas.Count == 0;
        }
    }
}
