/*
 * Builds the logical view of a stats table as a grid of auto-sized tracks, with one bordered child
 * per shown cell placed at its column, row and span. At construction each cell is checked against
 * its initial and dynamic display options; cells that pass are rendered, and the rest go to
 * NotShownCells. In a HUD context the view subscribes to display-data changes for its player and
 * moves cells between ShownCells and NotShownCells as the options flip, setting RequiresUpdate
 * whenever children change. The root view is a Grid or a StackingGrid, wrapped in a rounded
 * ClippingBorder when a HUD shows the table as a table, and the child methods unwrap that border.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Telemetry;
using MaterialDalronexDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZenreVex.DataView
{
    public class StatsTableViewLogical : GridLogical
    {
        /// <summary>
        /// Supplies the hand, player and stat data used both for option checks and for building
        /// each content view.
        /// </summary>
        private readonly StatisticsViewData data;
        private readonly StatisticsViewContext context;
        private StatsTable statTable;
        public StatsTable StatTable
        {
            get { return statTable; }
            set { statTable = value; }
        }

        /// <summary>
        /// These minimum sizes apply only outside the HUD, where tracks get a minimum of 0;
        /// MinColumnWidth is also reused as the per-row minimum height of postflop diagrams.
        /// </summary>
        public const double MinColumnWidth = 15;
        public const double MinRowHeight = 10;
        /// <summary>
        /// Maps each rendered cell to its BorderLogical wrapper, which is the child removed when
        /// the cell hides; NotShownCells holds the candidates that UpdateDynamicCells may add
        /// later.
        /// </summary>
        public Dictionary<StatsTableCell, FrameworkElementLogical> ShownCells;
        public List<StatsTableCell> NotShownCells;

        public StatsTableViewLogical(StatsTable statTable, StatisticsViewData data, StatisticsViewContext context)
        {
            this.statTable = statTable;
            this.data = data;
            this.context = context;
            ShownCells = new Dictionary<StatsTableCell, FrameworkElementLogical>();
            NotShownCells = new List<StatsTableCell>();
            // One Auto track per table column and row; GetPanel turns these into definitions when
            // the root view is built.
            for (var i = 0; i < statTable.ColumnCount; i++)
                Columns.Add(GridLength.Auto);
            for (var i = 0; i < statTable.RowCount; i++)
                Rows.Add(GridLength.Auto);

            // A cell is rendered when it has no display options or there is no current hand;
            // otherwise it must pass the initial options (ContentFilterId defaults to 0) and, when
            // dynamic data exists, the dynamic options too. Cells dropped as default content also
            // land in NotShownCells.
            ProcessCellsToShow(statTable.Cells, statTable, x =>
            {
                if (x.DisplayOptions == null || data.CurrentHand == null
                    || DisplayOptionsHelper.HitsInitialOptions(data.CurrentHand, data.PlayerInHand, data.CurrentHand.HeroPlayer, x.DisplayOptions,
                        data.HandsCount, !data.IsReg, data.GameTypeStatData, x.ContentFilterId ?? 0)
                    && (data.PlayerDynamicDisplayData == null || DisplayOptionsHelper.HitsDynamicOptions(x.DisplayOptions, data.PlayerDynamicDisplayData)))
                    AddCellView(x);
                else
                    NotShownCells.Add(x);
            }, x => NotShownCells.Add(x));

            // Only HUD views react to dynamic changes; the handler ignores events once the view
            // has left the visual tree.
            if (context.IsHud)
                Workflow.Get<DisplayDataChangedEventAggregator>()?.Subscribe(data.Player, UpdateDynamicCells);
        }

        private Grid GetPanel()
        {
            // StackingGrid is used for a HUD table not shown as a table.
            var panel = context.IsHud && !StatTable.DisplayAsTableInHud ? new StackingGrid() : new Grid();
            Columns.ForEach(x => panel.ColumnDefinitions.Add(x.ToColumnDefinition().WithMinWidth(context.IsHud ? 0 : MinColumnWidth)));
            Rows.ForEach(x => panel.RowDefinitions.Add(x.ToRowDefinition().WithMinHeight(context.IsHud ? 0 : MinRowHeight)));
            return panel;
        }

        /// <summary>
        /// Cells whose row or column lies outside the table reach neither handler. In table mode,
        /// pass one flags every row and column holding non-default content; despite the names,
        /// cellEmptyXAxis is indexed by row. A default cell is then kept only in table mode with
        /// both its row and its column flagged, so it fills a gap inside the table. Example, 2x2
        /// table with non-default (0,0) and (1,1): (0,1) has row 0 and column 1 flagged and is
        /// shown; with only (0,0) non-default, (0,1) fails on column 1 and is removed.
        /// </summary>
        public static void ProcessCellsToShow(List<StatsTableCell> cells, StatsTable statsTable,
            Action<StatsTableCell> handleCellToShow, Action<StatsTableCell> handleCellToRemove)
        {
            try
            {
                var xstatsTable = statsTable;

                bool[] cellEmptyXAxis = null;
                bool[] cellEmptyYAxis = null;
                if (statsTable.DisplayAsTableInHud)
                {
                    cellEmptyXAxis = new bool[statsTable.RowCount];
                    cellEmptyYAxis = new bool[statsTable.ColumnCount];

                    foreach (var cell in cells.Where(x => x.Column < xstatsTable.ColumnCount && x.Row < xstatsTable.RowCount))
                    {
                        if (cell.IsContentDefault())
                            continue;
                        cellEmptyYAxis[cell.Column] = true;
                        cellEmptyXAxis[cell.Row] = true;
                    }
                }

                foreach (var cell in cells.Where(x => x.Column < xstatsTable.ColumnCount && x.Row < xstatsTable.RowCount))
                {
                    if (cell.IsContentDefault())
                    {
                        if (!statsTable.DisplayAsTableInHud || !cellEmptyXAxis[cell.Row] || !cellEmptyYAxis[cell.Column])
                        {
                            handleCellToRemove(cell);
                            continue;
                        }
                    }
                    // handleCellToShow may be null, but handleCellToRemove is called directly.
                    handleCellToShow?.Invoke(cell);
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // The exception is logged and swallowed; cells after the failing one get no
                // handler call.
                LogSessions.Hud.LogException("IndexOutOfRangeException in StatsTableViewLogical.ProcessCellsToShow", ex);
            }
        }

        /// <summary>
        /// Wraps the content view in a border with the cell's background (Transparent when none)
        /// and a brush only when the thickness is not default, then places it at the cell's
        /// position and span.
        /// </summary>
        private void AddCellView(StatsTableCell cell)
        {
            var contentView = GetContentLogicalView(cell, data, context);
            var bl = new BorderLogical(contentView)
            {
                Background = cell.Background?.Value?.Background ?? "Transparent",
                BorderBrush = cell.BorderThickness.IsDefault() ? null : cell.Border?.Value?.Brush,
                BorderThickness = cell.BorderThickness.ToThickness()
            }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);

            // Only for cells whose filter pack id contains "h2nofficial" and whose background
            // template name contains "Primary": the border takes the cell's alignment and the
            // content gets a fixed 4,4,4,2 margin.
            if (cell.Background != null && cell.Background.TemplateId != 0
                && cell.ContentFilterId.HasValue && cell.ContentFilterId.Value.GetEntity<Filter>()?.PackId?.Contains("h2nofficial") == true)
            {
                var bg = cell.Background.TemplateId.GetEntity<Template<CellBackground>>();

                if (bg != null && bg.Name.Contains("Primary"))
                {
                    bl.VerticalAlignment = cell.VerticalAlignment;
                    bl.HorizontalAlignment = cell.HorizontalAlignment;
                    bl.FirstChild.Margin = new Thickness(4, 4, 4, 2);
                }
            }
            AddLogicalChild(bl);

            // The view is already added at this point; a repeated cell is logged, a telemetry
            // event is sent once, and the first mapping is kept.
            if (ShownCells.ContainsKey(cell))
            {
                LogSessions.Main.LogWarning($"Two links to the same cell in StatsTable : Col = {cell.Column}, Row = {cell.Row}");
                Telemetric.TrackEventOnce("Two links to the same cell in StatsTable");
                return;
            }

            ShownCells.Add(cell, bl);
        }

        /// <summary>
        /// Pass one hides shown cells with options that no longer hit the dynamic options. Pass two
        /// picks non-default NotShownCells to add, and the final step reruns the emptiness rules
        /// before adding them.
        /// </summary>
        private void UpdateDynamicCells(PlayerDynamicDisplayData displayData)
        {
            if (IsRemovedFromVisualTree)
                return;

            var cellsToRemove = new List<StatsTableCell>();
            foreach (var cell in ShownCells.Where(x => x.Key.DisplayOptions != null && !DisplayOptionsHelper.HitsDynamicOptions(x.Key.DisplayOptions, displayData))) //remove
            {
                Children.Remove(cell.Value);
                cellsToRemove.Add(cell.Key);
            }

            if (cellsToRemove.Count > 0)
                RequiresUpdate = true;

            var cellsToAdd = new List<StatsTableCell>();
            foreach (var cell in NotShownCells.Where(x => !x.IsDefault())) //add
            {
                if (cell.DisplayOptions != null)
                {
                    // A cell with options is considered only if it has dynamic options, or in a
                    // replayer with HideHudIfFolded while the player is not folded, and it must
                    // then pass both the dynamic and the initial checks.
                    if (cell.DisplayOptions.HasDynamicOpitons()
                        || (context.IsReplayer && ConfigHudGeneral.I.HideHudIfFolded && !displayData.IsFolded))
                    {
                        if (DisplayOptionsHelper.HitsDynamicOptions(cell.DisplayOptions, displayData)
                            && DisplayOptionsHelper.HitsInitialOptions(data.CurrentHand, data.PlayerInHand, data.CurrentHand.HeroPlayer, cell.DisplayOptions,
                                data.HandsCount, !data.IsReg, data.GameTypeStatData, cell.ContentFilterId ?? 0))
                        {
                            cellsToAdd.Add(cell);
                        }
                    }
                    continue;
                }
                else if (!context.IsReplayer || !ConfigHudGeneral.I.HideHudIfFolded || displayData.IsFolded)
                {
                    continue;
                }

                cellsToAdd.Add(cell);
            }
            // Moving removed cells is deferred until NotShownCells has been enumerated, so they
            // cannot be re-added in the same event.
            foreach (var cell in cellsToRemove) //remove
            {
                ShownCells.Remove(cell);
                NotShownCells.Add(cell);
            }

            if (cellsToAdd.Count > 0)
            {
                // Candidates are checked together with the cells still shown, so table-mode row
                // and column flags reflect the combined set; any candidate it would drop is taken
                // out of cellsToAdd.
                ProcessCellsToShow(ShownCells.Keys.Union(cellsToAdd).ToList(), StatTable, null, x => cellsToAdd.Remove(x));
                if (cellsToAdd.Count > 0)
                {
                    RequiresUpdate = true;
                    foreach (var cell in cellsToAdd) //add
                    {
                        AddCellView(cell);
                        NotShownCells.Remove(cell);
                    }
                }
            }
        }

        /// <summary>
        /// True when any shown cell is a notes icon or a hands counter, the two content types that
        /// OnPlayerFolded keeps.
        /// </summary>
        public bool HasCellsToShowAfterFold()
        {
            return ShownCells.Any(x => x.Key.Content is NotesIconCellContent || x.Key.Content is HandsCounterCellContent);
        }

        /// <summary>
        /// Hides every other shown cell; the list is materialized before the dictionary is changed.
        /// Only the replayer parks them in NotShownCells for later restoring; elsewhere they are
        /// dropped.
        /// </summary>
        public void OnPlayerFolded()
        {
            var cellsToRemove = ShownCells.Where(x => !(x.Key.Content is NotesIconCellContent) && !(x.Key.Content is HandsCounterCellContent)).ToList();
            foreach (var cell in cellsToRemove)
            {
                Children.Remove(cell.Value);
                ShownCells.Remove(cell.Key);
                if (context.IsReplayer)
                    NotShownCells.Add(cell.Key);
            }

            if (cellsToRemove.Count > 0)
                RequiresUpdate = true;
        }

        /// <summary>
        /// The first matching content type wins. Nickname, notes and hands counter are skipped in
        /// range research reports, and the diagram is skipped when restrictions apply; unmatched
        /// content falls back to an empty GridLogical.
        /// </summary>
        public FrameworkElementLogical GetContentLogicalView(StatsTableCell cell, StatisticsViewData data, StatisticsViewContext context)
        {
            if (cell.Content is NicknameCellContent && !context.IsRangeResearchReport)
                return new NicknameCellContentViewLogical((NicknameCellContent)cell.Content, data, context)
                {
                    Margin = GetPadding(cell)
                }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);
            if (cell.Content is CashWinRateCellContent)
                return new CashWinRateViewLogical((CashWinRateCellContent)cell.Content, data, context)
                {
                    Margin = GetPadding(cell)
                }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);
            if (cell.Content is TextCellContent)
            {
                var textCellContent = cell.Content as TextCellContent;
                // Blank text returns null. A nonzero ColorRangesDependancyId gives the view a
                // cloned data carrying that id's stat data, or null stat data when
                // GameTypeStatData is missing.
                if (!string.IsNullOrWhiteSpace(textCellContent.Text))
                    return new TextCellContentViewLogical(textCellContent, textCellContent.ColorRangesDependancyId == 0 ? data : data.Clone().WithStatData(
                        data.GameTypeStatData != null ? data.GameTypeStatData.GetStatData(textCellContent.ColorRangesDependancyId) : null), context)
                    {
                        Margin = GetPadding(cell)
                    }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);
                return null;
            }
            // Filter stat content is tested before expression stat content.
            if (cell.Content is StatCellContent<Filter>)
                return new FilterCellContentViewLogical(cell.Content as StatCellContent, data, context, cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan)
                {
                    Margin = GetPadding(cell)
                }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);
            if (cell.Content is StatCellContent<ExpressionStat>)
                return new ExpressionStatCellContentViewLogical(cell.Content as StatCellContent<ExpressionStat>, data, context, context.IsHud)
                {
                    Margin = GetPadding(cell)
                }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);
            if (cell.Content is BadgeCellContent)
                return new BadgeCellContentViewLogical(cell.Content as BadgeCellContent, data.Player, data.GameTypeOption, context, data)
                    .SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);
            if (cell.Content is PostflopDiagramCellContent && !context.IsRestrictionsApllied)
                return new PostflopDiagramViewLogical((PostflopDiagramCellContent)cell.Content, data.Clone().WithStatData(
                    data.GameTypeStatData != null ? data.GameTypeStatData.GetStatData(((PostflopDiagramCellContent)cell.Content).FilterId) : null), context)
                {
                    // Minimum size scales with the span: ColumnSpan 2 and RowSpan 3 give 50 wide
                    // by 45 high.
                    MinWidth = cell.ColumnSpan * 25,
                    MinHeight = cell.RowSpan * MinColumnWidth
                }.SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);
            if (cell.Content is NotesIconCellContent && !context.IsRangeResearchReport)
                return new NotesIconViewLogical(data, context).SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);
            if (cell.Content is HandsCounterCellContent && !context.IsRangeResearchReport)
                return new HandsCounterViewLogical((HandsCounterCellContent)cell.Content, data.Player, context)
                    .SetColumnRow(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);
            return new GridLogical();
        }

        public override FrameworkElement GetRootView()
        {
            var grid = GetPanel();
            // A HUD table gets a ClippingBorder with a corner radius of 2 around the grid.
            if (context.IsHud && StatTable.DisplayAsTableInHud)
                return new ClippingBorder() { CornerRadius = new CornerRadius(2), Child = (Grid)grid };
            return grid;
        }

        public override void AddChild(FrameworkElement rootView, FrameworkElement child)
        {
            // The grid is unwrapped from the ClippingBorder when present; the same unwrapping is
            // repeated in RemoveChild and GetChildrenViews.
            var panel = rootView is ClippingBorder ? ((ClippingBorder)rootView).Child.Cast<Grid>() : rootView.Cast<Grid>();
            panel.Children.Add(child);
        }

        public override void RemoveChild(FrameworkElement rootView,
            FrameworkElement child)
        {
            var panel = rootView is ClippingBorder ? ((ClippingBorder)rootView).Child.Cast<Grid>() : rootView.Cast<Grid>();
            panel.Children.Remove(child);
        }

        public override IEnumerable<FrameworkElement> GetChildrenViews(FrameworkElement rootView)
        {
            var panel = rootView is ClippingBorder ? ((ClippingBorder)rootView).Child.Cast<Grid>() : rootView.Cast<Grid>();
            return panel.Children.Cast<FrameworkElement>();
        }

        /// <summary>
        /// Walks rows, then columns, over the shown border views and takes the first view starting
        /// at each position, so a spanning cell appears once. Rows without cells add no line, and
        /// no shown cells gives "no_shown_cells".
        /// </summary>
        public string GetCellsString()
        {
            string text = null;
            for (var row = 0; row < Rows.Count; row++)
            {
                var cellsInRow = ShownCells.Values.Where(x => x.Row == row).ToList();
                if (cellsInRow.Count > 0)
                {
                    for (var column = 0; column < Columns.Count; column++)
                    {
                        var cell = cellsInRow.FirstOrDefault(x => x.Column == column);
                        if (cell != null)
                        {
                            if (cell is BorderLogical)
                                cell = ((BorderLogical)cell).FirstChild.Cast<FrameworkElementLogical>();

                            // Content can be null because blank text cells produce no content
                            // view.
                            if (cell != null)
                                text += cell.ToString() + "  ";
                            else
                                text += "Emty ";
                        }
                    }
                    text += "\n";
                }
            }

            return text ?? "no_shown_cells";
        }

        public Thickness GetPadding(StatsTableCell cell)
        {
            // A HUD custom gap overrides the cell padding: left is GapBetweenStatsY and top is 3
            // less, so a gap of 5 gives (5,2,0,0).
            if (ConfigHudGeneral.I.CustomGapBetweenStats && context.IsHud)
                return new Thickness(ConfigHudGeneral.I.GapBetweenStatsY, ConfigHudGeneral.I.GapBetweenStatsY - 3, 0, 0);
            return cell.Padding.ToThickness();
        }
    }
}
