using System.Linq;
using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// What a filter asks for on one street.
    /// </summary>
    [ProtoContract]
    public class StreetFilterOptions
    {
        [ProtoMember(1)]
        public Streets Street;
        [ProtoMember(2)]
        public List<ActionRow> ActionRows = new List<ActionRow>();
        /// <summary>
        /// Null when the street asks nothing of the players count or the pot.
        /// </summary>
        [ProtoMember(3)]
        public StreetDetails StreetDetails;

        public StreetDetails GetOrCreateStreetDetails()
        {
            return StreetDetails ?? (StreetDetails = new StreetDetails());
        }

        /// <summary>
        /// Adds a new empty row after the others and returns it.
        /// </summary>
        /// <summary>
        /// True when the street has no actions and no street details.
        /// </summary>
        public bool IsDefault()
        {
            return ActionRows.All(x => x.Actions.Count == 0)
                && (StreetDetails == null || StreetDetails.InitialPlayersCountRange == null && StreetDetails.InitialPotRange == null);
        }

        public ActionRow CreateActionRow()
        {
            var row = new ActionRow();
            ActionRows.Add(row);
            return row;
        }
    }
}
