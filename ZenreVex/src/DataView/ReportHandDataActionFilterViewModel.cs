using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Poker;
using PokerTexts = ZenreVex.Properties.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Screen state for a report's action filter: one selectable item per preflop situation and
    /// per action row of each street.
    /// </summary>
    public class ReportHandDataActionFilterViewModel : ViewModelBase<ReportHandDataActionFilter>
    {
        /// <summary>
        /// Items fill rows of five. Item index 7 goes to row 1, column 2.
        /// </summary>
        private const int GridColumns = 5;

        public ReportHandDataActionFilterViewModel(ReportHandDataActionFilter model, bool setModel, object parent)
            : base(model, setModel, parent)
        {
        }

        public List<PreflopActionFacingViewModel> PreflopActionFacings { get; private set; }

        public List<PreflopActionRowViewModel> PreflopActionRows { get; private set; }

        public List<PostflopActionRowViewModel> FlopActionRows { get; private set; }

        public List<PostflopActionRowViewModel> TurnActionRows { get; private set; }

        public List<PostflopActionRowViewModel> RiverActionRows { get; private set; }

        /// <summary>
        /// Every enum value gets an item, selected when the model's array contains it; a null array
        /// selects none. The row lists leave out None.
        /// </summary>
        public override void SetModel(ReportHandDataActionFilter model)
        {
            PreflopActionFacings = Values<PreflopActionFacing>().Select((x, i) => new PreflopActionFacingViewModel
                { Action = x, IsSelected = Selected(model.PreflopActionFacings, x), GridRow = i / GridColumns, GridColumn = i % GridColumns }).ToList();
            // Index i counts after None is removed, so the grid has no gap where None would have
            // been.
            PreflopActionRows = Values<PreflopActionRows>().Where(x => x != Poker.PreflopActionRows.None).Select((x, i) => new PreflopActionRowViewModel
                { Row = x, IsSelected = Selected(model.PreflopActionRows, x), GridRow = i / GridColumns, GridColumn = i % GridColumns }).ToList();
            FlopActionRows = PostflopRows(model.FlopActionRows);
            TurnActionRows = PostflopRows(model.TurnActionRows);
            RiverActionRows = PostflopRows(model.RiverActionRows);
        }

        /// <summary>
        /// A street with nothing selected is stored as null, which leaves it open.
        /// </summary>
        public override ReportHandDataActionFilter GetModel(ReportHandDataActionFilter model)
        {
            // The arrays follow the enum's order, not the order items were ticked. The same choice
            // therefore always gives arrays that Equals finds equal.
            model.PreflopActionFacings = SelectedOrNull(PreflopActionFacings.Where(x => x.IsSelected).Select(x => x.Action));
            model.PreflopActionRows = SelectedOrNull(PreflopActionRows.Where(x => x.IsSelected).Select(x => x.Row));
            model.FlopActionRows = SelectedOrNull(FlopActionRows.Where(x => x.IsSelected).Select(x => x.Row));
            model.TurnActionRows = SelectedOrNull(TurnActionRows.Where(x => x.IsSelected).Select(x => x.Row));
            model.RiverActionRows = SelectedOrNull(RiverActionRows.Where(x => x.IsSelected).Select(x => x.Row));
            return model;
        }

        /// <summary>
        /// One chip for each street of the filter that is narrowed; removing it opens that street
        /// again.
        /// </summary>
        public IEnumerable<ReportFilterCellViewModel> ToFilterCells(ReportHandDataActionFilter filter)
        {
            // ?.Length > 0 is false for null and for empty alike, so open streets give no chip.
            if (filter.PreflopActionFacings?.Length > 0)
                yield return new ReportFilterCellViewModel($"{PokerTexts.PreflopFacing}: {string.Join(", ", filter.PreflopActionFacings)}",
                                                           x => x.ReportHandDataFilter.ActionFilter.PreflopActionFacings = null);
            if (filter.PreflopActionRows?.Length > 0)
                yield return new ReportFilterCellViewModel($"{PokerTexts.Preflop}: {string.Join(", ", filter.PreflopActionRows)}",
                                                           x => x.ReportHandDataFilter.ActionFilter.PreflopActionRows = null);
            if (filter.FlopActionRows?.Length > 0)
                yield return new ReportFilterCellViewModel($"{PokerTexts.Flop}: {string.Join(", ", filter.FlopActionRows)}",
                                                           x => x.ReportHandDataFilter.ActionFilter.FlopActionRows = null);
            if (filter.TurnActionRows?.Length > 0)
                yield return new ReportFilterCellViewModel($"{PokerTexts.Turn}: {string.Join(", ", filter.TurnActionRows)}",
                                                           x => x.ReportHandDataFilter.ActionFilter.TurnActionRows = null);
            if (filter.RiverActionRows?.Length > 0)
                yield return new ReportFilterCellViewModel($"{PokerTexts.River}: {string.Join(", ", filter.RiverActionRows)}",
                                                           x => x.ReportHandDataFilter.ActionFilter.RiverActionRows = null);
        }

        /// <summary>
        /// Used for flop, turn and river alike, so the three grids share one layout.
        /// </summary>
        private static List<PostflopActionRowViewModel> PostflopRows(PostflopActionRows[] selected)
        {
            return Values<PostflopActionRows>().Where(x => x != Poker.PostflopActionRows.None).Select((x, i) => new PostflopActionRowViewModel
                { Row = x, IsSelected = Selected(selected, x), GridRow = i / GridColumns, GridColumn = i % GridColumns }).ToList();
        }

        /// <summary>
        /// Enum.GetValues returns values sorted by their underlying number, which sets the grid
        /// order.
        /// </summary>
        private static IEnumerable<T> Values<T>() where T : struct, Enum => Enum.GetValues(typeof(T)).Cast<T>();

        private static bool Selected<T>(T[] selected, T value) => selected != null && selected.Contains(value);

        private static T[] SelectedOrNull<T>(IEnumerable<T> selected)
        {
            var array = selected.ToArray();
            return array.Length > 0 ? array : null;
        }
    }
}
