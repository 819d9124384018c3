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
        /// The hands by cell. isInverted swaps raises and calls; a preflopActionId other than 0
        /// keeps the hands of that bet sizing option only; vs-hero hands are kept when
        /// includeVsHeroHands is set; inDiagramActionIds, when given, says whether calls (index 0)
        /// and raises (index 1) are kept.
        /// </summary>
        public PreflopDiagramDataProxy GetDataProxy(bool isInverted, int preflopActionId, bool includeVsHeroHands, bool[] inDiagramActionIds)
        {
            var proxy = new PreflopDiagramDataProxy();
            foreach (var cell in PreflopCellDatas)
            {
                if (preflopActionId != 0 && cell.BetSizingId != preflopActionId || !includeVsHeroHands && cell.IsVsHero)
                    continue;
                var isRaise = cell.IsRaise != isInverted;
                if (inDiagramActionIds != null && !inDiagramActionIds[isRaise ? 1 : 0])
                    continue;

                var hands = isRaise ? proxy.RaiseHands : proxy.CallHands;
                List<int> list;
                if (!hands.TryGetValue((byte)cell.CellNmb, out list))
                    hands.Add((byte)cell.CellNmb, list = new List<int>());
                list.Add(cell.HandId);
            }
            return proxy;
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
