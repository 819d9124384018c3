using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Makes the clones of one mass clone: each filter cloned as the dialog result says (once per
    /// helper, so cells sharing a filter share its clone), and cells pointing at the clones.
    /// </summary>
    public class MassCloneHelper
    {
        private const Positions AllPositions = ActionInFilter.AllPositions;

        private readonly Dictionary<int, Filter> _clonedFilters = new Dictionary<int, Filter>();

        /// <summary>
        /// The stored clone of the filter, named by the result. By parameters, the player's seat
        /// becomes the hand option, the villain's seat goes to the preflop villain actions, the
        /// stack range to the first player action and the players count to the preflop details;
        /// by custom filter, the custom filter's hand options, groups and street details are laid
        /// over the copy. With OverwriteExistingFiltersWithSameName a stored filter of the new name
        /// is replaced, otherwise the clone gets a new id.
        /// </summary>
        public Filter CloneFilter(Filter filter, MassCloneDialogResult dialogResult)
        {
            if (_clonedFilters.TryGetValue(filter.Id, out Filter done))
                return done;

            string name = dialogResult.GetNewFilterName(filter.Name);
            Filter clone = Workflow.Get<Factory<Filter>>().CloneObject(name, filter);

            if (dialogResult.CloneByCustomFilter)
                ApplyCustomFilter(clone, dialogResult.CustomFilter);
            else
                ApplyParameters(clone, dialogResult);

            Filter existing = dialogResult.OverwriteExistingFiltersWithSameName
                ? Workflow.Get<Repository<Filter>>().GetByName(name)
                : null;
            clone.Id = existing?.Id ?? IdHelper.GenerateUniqueId();
            clone.PathDirectory = existing?.PathDirectory;
            Workflow.Get<Factory<Filter>>().CreateObject(clone);

            _clonedFilters[filter.Id] = clone;
            return clone;
        }

        /// <summary>
        /// Puts the result's player seat, stack range and players count into the display
        /// options; limits that narrow nothing are left as they are.
        /// </summary>
        public void SetDisplayOptions(DisplayOptions displayOptions, MassCloneDialogResult dialogResult)
        {
            if (dialogResult.PlayerPosition != 0 && dialogResult.PlayerPosition != AllPositions)
                displayOptions.Position = dialogResult.PlayerPosition;

            if (!dialogResult.EffStackOnFirstActionRange.IsZeroToInf)
            {
                if (dialogResult.IsEffStackAmongVpiped)
                {
                    displayOptions.EffStackOnFirstActionAmongVpipedRange = dialogResult.EffStackOnFirstActionRange.Clone();
                    displayOptions.IsEffStackOnFirstActionAmongVpipedInBB = dialogResult.IsStacksizeInBB;
                }
                else
                {
                    displayOptions.EffStackOnFirstActionRange = dialogResult.EffStackOnFirstActionRange.Clone();
                    displayOptions.IsEffStackOnFirstActionInBB = dialogResult.IsStacksizeInBB;
                }
            }

            if (!dialogResult.PlayersCount.IsFrom2To10)
                displayOptions.InitialPlayersRange = dialogResult.PlayersCount.Clone();
        }

        /// <summary>
        /// A table of copies of the cells whose filters are replaced by their clones; with
        /// onlyStatCells, cells holding no filter are left out. Display conditions are set when
        /// the result applies them by parameters.
        /// </summary>
        public StatsTable CloneCells(List<StatsTableCell> cells, MassCloneDialogResult dialogResult, bool onlyStatCells)
        {
            var table = new StatsTable();

            foreach (StatsTableCell cell in cells)
            {
                StatsTableCell clone = cell.CloneByProto();
                Filter filter = GetFilterId(clone.Content).GetFilter();

                if (filter == null && onlyStatCells)
                    continue;

                if (filter != null)
                    SetFilterId(clone.Content, CloneFilter(filter, dialogResult).Id);

                if (dialogResult.ApplyDisplayConditions && dialogResult.CloneByParameters)
                    SetDisplayOptions(clone.DisplayOptions ?? (clone.DisplayOptions = new DisplayOptions()), dialogResult);

                table.Cells.Add(clone);
            }

            table.ColumnCount = table.Cells.Select(x => x.Column + x.ColumnSpan).DefaultIfEmpty(0).Max();
            table.RowCount = table.Cells.Select(x => x.Row + x.RowSpan).DefaultIfEmpty(0).Max();
            return table;
        }

        /// <summary>
        /// Clones the table's selected cells and inserts the clones right of the selection, in as
        /// many new columns as the selection spans, as one undo step for the caller's transaction.
        /// </summary>
        public void CloneSelectedCellsInserted(StatsTableViewModel table, MassCloneDialogResult dialogResult)
        {
            List<StatsTableCellViewModel> selected = table.SelectedCells.ToList();
            if (selected.Count == 0)
                return;

            int firstColumn = selected.Min(x => x.Column);
            int lastColumn = selected.Max(x => x.Column + x.ColumnSpan - 1);
            int width = lastColumn - firstColumn + 1;
            StatsTable clones = CloneCells(selected.Select(x => x.Cell).ToList(), dialogResult, false);

            for (int i = 0; i < width; i++)
                table.AddColumn(lastColumn + 1);

            foreach (StatsTableCell clone in clones.Cells)
            {
                clone.Column += width;
                table.ReplaceCell(new StatsTableCellViewModel(table, clone, table.UndoRedoManager));
            }
        }

        private static int GetFilterId(ProtoObject content)
        {
            if (content is StatCellContent<Filter> statContent)
                return statContent.EntityId;
            if (content is IFilterContainer container)
                return container.FilterId;
            return 0;
        }

        private static void SetFilterId(ProtoObject content, int filterId)
        {
            if (content is StatCellContent<Filter> statContent)
                statContent.EntityId = filterId;
            else if (content is IFilterContainer container)
                container.FilterId = filterId;
        }

        private static void ApplyParameters(Filter filter, MassCloneDialogResult dialogResult)
        {
            if (dialogResult.PlayerPosition != 0 && dialogResult.PlayerPosition != AllPositions)
            {
                // The seat is kept at hand level, so the preflop player actions are opened to
                // every seat, as StatChanges does.
                filter.HandOptions.AddOrSet(HandOptionParameters.PlayersPosition, (double)dialogResult.PlayerPosition);
                filter.GetAllPlayerActions(Streets.Preflop).ForEach(x => x.Positions = AllPositions);
            }

            if (dialogResult.VillainPosition != 0 && dialogResult.VillainPosition != AllPositions)
            {
                filter.GetAllActions(Streets.Preflop).Where(x => x.IsVillainsAction)
                    .ForEach(x => x.Positions = dialogResult.VillainPosition);
            }

            Range stack = dialogResult.EffStackOnFirstActionRange;
            ActionInFilter firstAction = filter.GetAllPlayerActions().FirstOrDefault();
            if (!stack.IsZeroToInf && firstAction != null)
            {
                bool inBB = dialogResult.IsStacksizeInBB;
                ActionParameters left, right;
                if (dialogResult.IsEffStackAmongVpiped)
                {
                    left = inBB ? ActionParameters.EffStacksizeAmongVpipedInBBLeft : ActionParameters.EffStacksizeAmongVpipedInMLeft;
                    right = inBB ? ActionParameters.EffStacksizeAmongVpipedInBBRight : ActionParameters.EffStacksizeAmongVpipedInMRight;
                }
                else
                {
                    left = inBB ? ActionParameters.EffStacksizeInBBLeft : ActionParameters.EffStacksizeInMLeft;
                    right = inBB ? ActionParameters.EffStacksizeInBBRight : ActionParameters.EffStacksizeInMRight;
                }
                firstAction.SetPar(left, stack.Left);
                firstAction.SetPar(right, stack.Right);
            }

            if (!dialogResult.PlayersCount.IsFrom2To10)
            {
                filter.GetOrCreateStreetOptions(Streets.Preflop).GetOrCreateStreetDetails().InitialPlayersCountRange = dialogResult.PlayersCount.Clone();
            }
        }

        private static void ApplyCustomFilter(Filter filter, Filter customFilter)
        {
            customFilter.HandOptions.ForEach(x => filter.HandOptions.AddOrSet(x.Key, x.Value));
            filter.GroupsIds.AddRange(customFilter.GroupsIds.Except(filter.GroupsIds).ToList());
            filter.BoardGroupsIds.AddRange(customFilter.BoardGroupsIds.Except(filter.BoardGroupsIds).ToList());

            foreach (StreetFilterOptions street in customFilter.Streets.Where(x => x.StreetDetails != null))
            {
                StreetDetails details = filter.GetOrCreateStreetOptions(street.Street).GetOrCreateStreetDetails();
                details.InitialPlayersCountRange = street.StreetDetails.InitialPlayersCountRange?.Clone() ?? details.InitialPlayersCountRange;
                details.InitialPotRange = street.StreetDetails.InitialPotRange?.Clone() ?? details.InitialPotRange;
            }
        }
    }
}
