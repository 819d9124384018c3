using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// A stat's definition: the actions asked for on each street, the hand options, and the groups
    /// its postflop diagram is split into.
    /// </summary>
    [ProtoContract]
    public class Filter
    {
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public List<StreetFilterOptions> Streets = new List<StreetFilterOptions>();
        [ProtoMember(3)]
        public Dictionary<HandOptionParameters, double> HandOptions = new Dictionary<HandOptionParameters, double>();
        /// <summary>
        /// Ids of the postflop diagram groups.
        /// </summary>
        [ProtoMember(4)]
        public List<int> GroupsIds = new List<int>();
        /// <summary>
        /// Also puts on the preflop diagram the hands where the player acted otherwise than the
        /// filter's last action.
        /// </summary>
        [ProtoMember(5)]
        public bool BuildSecondDiagram;

        /// <summary>
        /// Every action of every row on the street; none when the filter has no options for it.
        /// </summary>
        public IEnumerable<ActionInFilter> GetAllActions(Streets street)
        {
            return Streets.Where(x => x.Street == street).SelectMany(x => x.ActionRows).SelectMany(x => x.Actions);
        }

        public IEnumerable<ActionInFilter> GetAllPlayerActions(Streets street)
        {
            return GetAllActions(street).Where(x => x.IsPlayersAction);
        }

        /// <summary>
        /// The first action matching the predicate in each row on the street; rows without one
        /// give nothing.
        /// </summary>
        public IEnumerable<ActionInFilter> GetFirstActions(Func<ActionInFilter, bool> predicate, Streets street)
        {
            return Streets.Where(x => x.Street == street).SelectMany(x => x.ActionRows)
                .Select(x => x.Actions.FirstOrDefault(predicate)).Where(x => x != null);
        }

        public List<int> GetPostflopGroupsIds()
        {
            return GroupsIds;
        }
    }
}
