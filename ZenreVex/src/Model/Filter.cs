using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ProtoBuf;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// A stat's definition: the actions asked for on each street, the hand options, and the groups
    /// its postflop diagram is split into.
    /// </summary>
    [ProtoContract]
    public class Filter : MultiEntity
    {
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
        [ProtoMember(9)]
        public bool IsAutoDescriptionHidden;
        /// <summary>
        /// The streets are joined with OR instead of AND.
        /// </summary>
        [ProtoMember(10)]
        public bool IsStreetsOR;

        [ProtoMember(6)]
        public HandStrengthFilter HandStregth = new HandStrengthFilter();
        /// <summary>
        /// Ids of the board groups of ConfigBoardGroups.
        /// </summary>
        [ProtoMember(7)]
        public List<int> BoardGroupsIds = new List<int>();
        /// <summary>
        /// The filter's own bet sizing options.
        /// </summary>
        [ProtoMember(8)]
        public Config.ConfigBetSizing BetSizing = new Config.ConfigBetSizing();

        public static StatBuilder Create(string name)
        {
            return StatBuilder.Create(name);
        }

        public static StatBuilder Clone(Filter filter)
        {
            return StatBuilder.Clone(filter);
        }

        /// <summary>
        /// Clones the stored filter of that name.
        /// </summary>
        public static StatBuilder Clone(string name)
        {
            return StatBuilder.Clone(Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(name));
        }

        /// <summary>
        /// The rows of every street, earliest street first.
        /// </summary>
        public IEnumerable<ActionRow> GetAllActionRows => Streets.OrderBy(x => x.Street).SelectMany(x => x.ActionRows);

        public IEnumerable<ActionInFilter> GetAllActions()
        {
            return GetAllActionRows.SelectMany(x => x.Actions);
        }

        /// <summary>
        /// Every action of every row on the street; none when the filter has no options for it.
        /// </summary>
        public IEnumerable<ActionInFilter> GetAllActions(Streets street)
        {
            return Streets.Where(x => x.Street == street).SelectMany(x => x.ActionRows).SelectMany(x => x.Actions);
        }

        public IEnumerable<ActionInFilter> GetAllPlayerActions()
        {
            return GetAllActions().Where(x => x.IsPlayersAction);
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

        /// <summary>
        /// Null when the filter has no options for the street.
        /// </summary>
        public StreetFilterOptions GetStreetOptions(Streets street)
        {
            return Streets.FirstOrDefault(x => x.Street == street);
        }

        public StreetFilterOptions GetOrCreateStreetOptions(Streets street)
        {
            var options = GetStreetOptions(street);
            if (options == null)
            {
                options = new StreetFilterOptions { Street = street };
                // Inserted after the earlier streets, so the list stays in street order.
                Streets.Insert(Streets.Count(x => x.Street < street), options);
            }
            return options;
        }

        /// <summary>
        /// The latest street that has an action; null when the filter has none.
        /// </summary>
        public Streets? GetLastActionsStreet()
        {
            return Streets.Where(x => x.ActionRows.Any(r => r.Actions.Count > 0)).Max(x => (Streets?)x.Street);
        }

        /// <summary>
        /// The hand option PlayersPosition when it is set; otherwise the seats common to every
        /// preflop player action.
        /// </summary>
        public Positions PlayersPositions()
        {
            if (HandOptions.TryGetValue(HandOptionParameters.PlayersPosition, out var positions))
                return (Positions)positions;

            return GetAllPlayerActions(Poker.Streets.Preflop).Aggregate(ActionInFilter.AllPositions, (all, x) => all & x.Positions);
        }

        /// <summary>
        /// The seats of the last villain action in each preflop row, joined; every seat when no
        /// row has a villain action.
        /// </summary>
        public Positions VillainsPositions()
        {
            var positions = Streets.Where(x => x.Street == Poker.Streets.Preflop).SelectMany(x => x.ActionRows)
                .Select(x => x.Actions.LastOrDefault(a => a.IsVillainsAction)).Where(x => x != null)
                .Aggregate((Positions)0, (all, x) => all | x.Positions);

            return positions == 0 ? ActionInFilter.AllPositions : positions;
        }

        public bool IsLastPlayersActionCall()
        {
            return GetAllPlayerActions().LastOrDefault()?.Type == ActionTypes.Call;
        }

        public bool IsLastPlayersActionRaise()
        {
            return GetAllPlayerActions().LastOrDefault()?.Type == ActionTypes.Raise;
        }

        /// <summary>
        /// The filter names board groups, so it tells about the board.
        /// </summary>
        public bool DependsOnBoard()
        {
            return BoardGroupsIds.Count > 0;
        }

        /// <summary>
        /// The filter names hole cards: a hand strength or a part of the preflop range.
        /// </summary>
        public bool DependsOnHoleCardsPs()
        {
            return HandStregth.Card != null || HandStregth.PreflopRange != null && !HandStregth.IsFullPreflopRange;
        }

        public List<BetSizingOption> GetBetSizingOptions()
        {
            return BetSizing.BetSizingOptions;
        }
    }
}
