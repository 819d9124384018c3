using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// Hands of a postflop stat, one entry per hand with the diagram groups it hit.
    /// </summary>
    [ProtoContract]
    public class PostflopDiagramDataMemoryLight
    {
        [ProtoMember(1)]
        public List<PostflopCellHandData> Hands = new List<PostflopCellHandData>();

        /// <summary>
        /// Adds the hand to the groups it hit. With insert false the hand counts in its groups but
        /// its id is not kept (stored as 0).
        /// </summary>
        public void AddHand(int handId, List<int> hitedGroups, bool insert, bool isVsHero, List<int> hitedBoardGroups, ushort dateHash, int betSizingId, double actionProfit)
        {
            Hands.Add(new PostflopCellHandData
            {
                HandId = insert ? handId : 0,
                Groups = hitedGroups.ToList(),
                BoardGroups = hitedBoardGroups?.ToList(),
                DateHash = dateHash,
                IsVsHero = isVsHero,
                BetSizingId = betSizingId,
                ActionProfit = (float)actionProfit
            });
        }

        /// <summary>
        /// The hands of each group asked for (a group no hand hit gets an empty list). handFilter,
        /// when given, keeps only the hands it accepts; toSort puts the newest hands first.
        /// </summary>
        public PostflopDiagramDataProxy GetDataForGroups(List<int> groupsIds, Func<PostflopCellHandData, bool> handFilter = null, bool toSort = true)
        {
            var result = new PostflopDiagramDataProxy();
            foreach (int groupId in groupsIds)
            {
                var hands = Hands.Where(x => x.Groups != null && x.Groups.Contains(groupId) && (handFilter == null || handFilter(x)));
                if (toSort)
                    hands = hands.OrderByDescending(x => x.DateHash).ThenByDescending(x => x.HandId);
                result.HandsByGroups[groupId] = hands.ToList();
            }
            return result;
        }

        public PostflopDiagramDataMemoryLight AddData(PostflopDiagramDataMemoryLight data)
        {
            Hands.AddRange(data.Hands);
            return this;
        }

        /// <summary>
        /// A copy whose hand list can change without changing this one.
        /// </summary>
        public PostflopDiagramDataMemoryLight Clone()
        {
            return new PostflopDiagramDataMemoryLight().AddData(this);
        }

        /// <summary>
        /// True when no hand is on the diagram.
        /// </summary>
        public bool IsEmpty()
        {
            return Hands.Count == 0;
        }
    }
}
