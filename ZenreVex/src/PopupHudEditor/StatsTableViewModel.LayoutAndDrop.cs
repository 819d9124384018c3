/*
 * Keeps the selection visuals and the layout geometry of a stats table editor view model, and
 * accepts postflop diagrams dropped onto the table. Cell selection and focus callbacks keep
 * SelectedCells, FocusedCell and AlignmentDialog in step, and each change to SelectedCells
 * refreshes IsSelectionEmpty and the display-options marker. Column widths and row heights are
 * read from the cells' own ActualWidth and ActualHeight, then summed into bounds for cells,
 * columns and rows, which the rectangle hit tests use. During a drag, OnDragOver tints the target
 * block of cells; Receive then grows the table if needed, merges that block and installs the
 * diagram in one undo transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
	public partial class StatsTableViewModel : global::Common.ViewModelBase<StatsTable>, IDropReceiver<PostflopDiagramDragInfo>, IActualSizeObserver, IMultipleFiltersContainer, IMassCloneable, IKeyboardScope
	{
		public void UpdateDisplayOptionsMarkerOnSelection()
		{
			if (SelectedCells.Count < 1)
			{
				return;
			}
			// Selections of 100 or more cells leave the markers as they are.
			if (SelectedCells.Count >= 100)
			{
				return;
			}
			// Markers are cleared on the selected cells only. One marker is then shown, on the
			// top-right cell, when the first cell's options are not default and every selected
			// cell's options match them by reflection.
			this.HideDisplayOptionsMarkers(SelectedCells);
			DisplayOptions firstOptions = SelectedCells[0].DisplayOptions.GetModel();
			if (!firstOptions.IsDefault())
			{
				if (!SelectedCells.Any((StatsTableCellViewModel x) => !x.DisplayOptions.Model.EqualsByReflection(firstOptions)))
				{
					GetTopRightCell(SelectedCells).IsDisplayOptionsMarkerShown = true;
				}
			}
		}

		public void UpdateSelectionBorders()
		{
			if (az.bqa.wcn(676))
			{
				return;
			}
			// Indexed as [column][row] and sized from the current counts; selected cells outside
			// these counts are skipped (CanRemoveRow, CanRemoveColumn).
			bool[][] selectionMap = new bool[this.ColumnsCount][];
			for (int column = 0; column < this.ColumnsCount; column++)
			{
				selectionMap[column] = new bool[this.RowsCount];
			}
			foreach (StatsTableCellViewModel cell in this.SelectedCells.Where(this.CanRemoveRow))
			{
				selectionMap[cell.Column][cell.Row] = true;
			}
			foreach (StatsTableCellViewModel cell in this.SelectedCells.Where(this.CanRemoveColumn))
			{
				int row = cell.Row;
				int column = cell.Column;
				// A side gets thickness 0 when the neighbour on that side is marked in
				// selectionMap, and 1 otherwise; the table edge counts as unmarked. Example: with
				// (0,0) and (1,0) selected, (0,0) gets right 0 and (1,0) gets left 0, so the pair
				// draws one outer frame.
				double left = (column != 0 && selectionMap[column - 1][row]) ? 0 : 1;
				double top = (row != 0 && selectionMap[column][row - 1]) ? 0 : 1;
				double right = (column != this.ColumnsCount - 1 && selectionMap[column + 1][row]) ? 0 : 1;
				int bottom = (row != this.RowsCount - 1 && selectionMap[column][row + 1]) ? 0 : 1;
				cell.SelectionBorderThickness = new Thickness(left, top, right, (double)bottom);
			}
		}

		/// <summary>
		/// The first span-1 cell that covers the column gives the answer at once. Otherwise the
		/// covering cell with the smallest ColumnSpan is used, with its full ActualWidth, not
		/// divided by the span. Example: a column covered only by a 3-span cell that is 90 wide
		/// returns 90. A column no cell covers returns 0.
		/// </summary>
		public double GetColumnActualWidth(int column)
		{
			int minColumnSpan = 2147483647;
			double width = 0.0;
			foreach (StatsTableCellViewModel cell in this.Cells.Where((StatsTableCellViewModel x) => x.Column + x.ColumnSpan > column && x.Column <= column))
			{
				if (cell.ColumnSpan == 1)
				{
					return cell.ActualWidth;
				}
				if (cell.ColumnSpan < minColumnSpan)
				{
					minColumnSpan = cell.ColumnSpan;
					width = cell.ActualWidth;
				}
			}
			return width;
		}

		/// <summary>
		/// A columnSpan of 0 or less returns 0.
		/// </summary>
		public double GetColumnsActualWidth(int startColumn, int columnSpan)
		{
			double width = 0.0;
			for (int num = startColumn; num < startColumn + columnSpan; num++)
			{
				width += this.GetColumnActualWidth(num);
			}
			return width;
		}

		/// <summary>
		/// Uses the same rules as GetColumnActualWidth, applied to rows: a span-1 cell wins,
		/// otherwise the smallest RowSpan, and 0 when no cell covers the row.
		/// </summary>
		public double GetRowActualHeight(int row)
		{
			int minRowSpan = 2147483647;
			double height = 0.0;
			foreach (StatsTableCellViewModel cell in this.Cells.Where((StatsTableCellViewModel x) => x.Row + x.RowSpan > row && x.Row <= row))
			{
				if (cell.RowSpan == 1)
				{
					return cell.ActualHeight;
				}
				if (cell.RowSpan < minRowSpan)
				{
					minRowSpan = cell.RowSpan;
					height = cell.ActualHeight;
				}
			}
			return height;
		}

		public double GetRowsActualHeight(int startRow, int rowSpan)
		{
			double height = 0.0;
			for (int num = startRow; num < startRow + rowSpan; num++)
			{
				height += this.GetRowActualHeight(num);
			}
			return height;
		}

		public Rect GetCellBounds(StatsTableCellViewModel cell)
		{
			double left = 0.0;
			double top = 0.0;
			// The offsets sum the widths of all preceding columns and the heights of all preceding
			// rows, so the cost grows with the cell's position. The size is the cell's own
			// ActualWidth and ActualHeight, not a sum over its span.
			for (int i = 0; i < cell.Column; i++)
			{
				left += this.GetColumnActualWidth(i);
			}
			for (int j = 0; j < cell.Row; j++)
			{
				top += this.GetRowActualHeight(j);
			}
			return new Rect(left, top, cell.ActualWidth, cell.ActualHeight);
		}

		public void SetDefaultActualSize()
		{
			this.ActualHeight = 0.0;
			this.ActualWidth = 0.0;
			// The table size is rebuilt from zero through IncreaseActualSize on each cell.
			this.Cells.ForEach(this.IncreaseActualSize);
		}

		public Rect GetColumnBounds(int column)
		{
			double left = 0.0;
			for (int i = 0; i < column; i++)
			{
				left += this.GetColumnActualWidth(i);
			}
			// A column's bounds span the full table height.
			return new Rect(left, 0.0, this.GetColumnActualWidth(column), this.ActualHeight);
		}

		public Rect GetRowBounds(int row)
		{
			double top = 0.0;
			for (int i = 0; i < row; i++)
			{
				top += this.GetRowActualHeight(i);
			}
			return new Rect(0.0, top, this.ActualWidth, this.GetRowActualHeight(row));
		}

		public bool IsColumnIntersectsWith(int col, Rect area)
		{
			Rect columnBounds = this.GetColumnBounds(col);
			return area.IntersectsWith(columnBounds);
		}

		public bool IsRowIntersectsWith(int row, Rect area)
		{
			Rect rowBounds = this.GetRowBounds(row);
			return area.IntersectsWith(rowBounds);
		}

		public IEnumerable<StatsTableCellViewModel> GetCellsIntersectingWith(Rect area)
		{
			// The bounds of each cell are recomputed every time the result is enumerated. Only
			// cells holding a postflop diagram are returned.
			return Enumerable.Where<StatsTableCellViewModel>(Enumerable.Where<StatsTableCellViewModel>(this.Cells, delegate(StatsTableCellViewModel x)
			{
				Rect cellBounds = this.GetCellBounds(x);
				Rect rect = area;
				return rect.IntersectsWith(cellBounds);
			}), (StatsTableCellViewModel x) => x.Content is PostflopDiagramCellContentViewModel);
		}

		public void SetBorderToSelectedCells(ZenreVex.Common.BorderOptions borderOptions, Template<ZenreVex.Common.BorderOptions> template)
		{
			// All border changes share one undo transaction, so a single undo reverts them. Each
			// cell's thickness is computed against the whole selection, using borderOptions or,
			// when that is null, template.Value.
			using (new UndoTransaction(this.UndoRedoManager, "SetBorderToSelectedCells"))
			{
				using (IEnumerator<StatsTableCellViewModel> enumerator = this.SelectedCells.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						StatsTableCellViewModel cell = enumerator.Current;
						cell.SetBorder(StatsTableBorderHelper.GetBorderThickness(cell, this.SelectedCells, borderOptions ?? template.Value), borderOptions, template);
					}
				}
			}
		}

		private void OnCellSelectionChanged(StatsTableCellViewModel x)
		{
			if (x.IsSelected)
			{
				this.SelectedCells.AddIfNotContains(x);
			}
			else
			{
				this.SelectedCells.RemoveIfExists(x);
			}
			// While no cell is focused, each selection change replaces the alignment dialog with a
			// new one. A focused cell supplies its own dialog instead.
			if (this.FocusedCell == null)
			{
				this.RecreateAlignmentDialog();
			}
		}

		private void OnCellFocused(StatsTableCellViewModel x)
		{
			// The previous focus is cleared so that only one cell stays focused. The newly focused
			// cell also joins the selection.
			if (this.FocusedCell != null)
			{
				if (this.FocusedCell.IsFocused)
				{
					this.FocusedCell.IsFocused = false;
				}
			}
			this.FocusedCell = x;
			this.SelectedCells.AddIfNotContains(x);
			this.AlignmentDialog = x.AlignmentDialog;
		}

		private void OnCellUnfocused(StatsTableCellViewModel x)
		{
			// Focus is cleared only when the unfocused cell is the current one, so a late unfocus
			// from an earlier cell does not wipe the new focus.
			if (x == this.FocusedCell)
			{
				this.FocusedCell = null;
			}
		}

		private void OnSelectedCellsCollectionChanged(object x, NotifyCollectionChangedEventArgs y)
		{
			this.IsSelectionEmpty = (this.SelectedCells.Count == 0);
			this.UpdateDisplayOptionsMarkerOnSelection();
		}

		private void HideDisplayOptionsMarkers(IEnumerable<StatsTableCellViewModel> cells)
		{
			cells.ForEach(delegate(StatsTableCellViewModel x)
			{
				x.IsDisplayOptionsMarkerShown = false;
			});
		}

		/// <summary>
		/// Returns true only for two or more cells whose spans cover every position in their
		/// bounding box and whose contents are all non-null and equal to the first cell's content.
		/// Example: (0,0) and (1,0), each with span 1, cover columns 0..1 of row 0, so the result
		/// depends on the content check. Overlapping cells do not cause false.
		/// </summary>
		public static bool IsCellsMakeRectangle(IList<StatsTableCellViewModel> cells)
		{
			if (cells.Count <= 1)
			{
				return false;
			}
			int minColumn = 2147483647;
			int minRow = 2147483647;
			int maxColumn = 0;
			int maxRow = 0;
			foreach (StatsTableCellViewModel cell in cells)
			{
				if (cell.Column < minColumn)
				{
					minColumn = cell.Column;
				}
				if (cell.Row < minRow)
				{
					minRow = cell.Row;
				}
				if (cell.Column + cell.ColumnSpan - 1 > maxColumn)
				{
					maxColumn = cell.Column + cell.ColumnSpan - 1;
				}
				if (cell.Row + cell.RowSpan - 1 > maxRow)
				{
					maxRow = cell.Row + cell.RowSpan - 1;
				}
			}
			if (maxColumn - minColumn < 0 || maxRow - minRow < 0)
			{
				return false;
			}
			for (int column = minColumn; column <= maxColumn; column++)
			{
				for (int row = minRow; row <= maxRow; row++)
				{
					if (!cells.Any((StatsTableCellViewModel x) => x.Column <= column && column <= x.Column + x.ColumnSpan - 1 && x.Row <= row && row <= x.Row + x.RowSpan - 1))
					{
						return false;
					}
				}
			}
			return cells.All((StatsTableCellViewModel x) => x.Content != null && x.Content.Equals(cells.First<StatsTableCellViewModel>().Content));
		}

		private void RecreateAlignmentDialog()
		{
			this.AlignmentDialog = new AlignmentDialogViewModel();
			this.AlignmentDialog.AlignmentChanged += this.AlignmentDialog_AlignmentChanged;
		}

		public bool OnDragOver(PostflopDiagramDragInfo dragInfo)
		{
			// Cells in the target block get a translucent tint. Cells tinted on the previous call
			// that fall outside the block are reset to default(Color). The list is then stored so
			// the next call can compare against it.
			IntRect rect = this.GetCellsToInsertPostlopDiagram(dragInfo);
			List<StatsTableCellViewModel> cellsToHighlight = Enumerable.ToList<StatsTableCellViewModel>(this.GetCells(rect));
			cellsToHighlight.ForEach(delegate(StatsTableCellViewModel cell)
			{
				cell.DisplayOptions.BackgroundSubColor = Color.FromArgb(142, 255, 180, 255);
			});
			this.highlightedCells.Where((StatsTableCellViewModel x) => !cellsToHighlight.Contains(x)).ForEach(delegate(StatsTableCellViewModel cell)
			{
				cell.DisplayOptions.BackgroundSubColor = default(Color);
			});
			this.highlightedCells = cellsToHighlight;
			return true;
		}

		public void Receive(PostflopDiagramDragInfo dragInfo)
		{
			if (az.bqa.wcn(680))
			{
				return;
			}
			using (new UndoTransaction(this.UndoRedoManager, "ReceivePostlopDiagram"))
			{
				IntRect cellsToInsertPostlopDiagram = this.GetCellsToInsertPostlopDiagram(dragInfo);
				// Rows and columns are added at the last index until the table is at least as
				// large as the dropped block.
				while (this.ColumnsCount < cellsToInsertPostlopDiagram.Width)
				{
					this.AddColumn(this.ColumnsCount - 1);
				}
				while (this.RowsCount < cellsToInsertPostlopDiagram.Height)
				{
					this.AddRow(this.RowsCount - 1);
				}
				// The covered cells are merged into one cell, which holds the diagram. That cell
				// gets stretch alignment and zero padding so the diagram fills it.
				StatsTableCellViewModel cell = this.MergeCells(Enumerable.ToList<StatsTableCellViewModel>(this.GetCells(cellsToInsertPostlopDiagram)));
				cell.SetContent(new PostflopDiagramCellContentViewModel(dragInfo.Diagram, cell, this.UndoRedoManager, true));
				this.highlightedCells.ForEach(delegate(StatsTableCellViewModel x)
				{
					x.CollapseDragAndResizeMarkers();
				});
				cell.SetAlignment(HorizontalAlignment.Stretch, VerticalAlignment.Stretch);
				cell.SetPadding(default(Thickness));
			}
		}

		public IntRect GetCellsToInsertPostlopDiagram(PostflopDiagramDragInfo dragInfo)
		{
			// The values named width and height are actually the X and Y of the block. The drop
			// origin is moved back by any overflow past the table edge, but never below 0.
			// Example: with 5 columns, DropColumn 3 and Columns 4, the overflow is 5-(3+4) = -2,
			// so X is 1 and the block covers columns 1..4.
			int width = Math.Max(0, dragInfo.DropColumn + Math.Min(0, this.ColumnsCount - (dragInfo.DropColumn + dragInfo.Columns)));
			int height = Math.Max(0, dragInfo.DropRow + Math.Min(0, this.RowsCount - (dragInfo.DropRow + dragInfo.Rows)));
			return new IntRect(width, height, dragInfo.Columns, dragInfo.Rows);
		}

		public static Size GetEstimatedTableSize(int columns, int rows)
		{
			// Each column counts 25 plus the default left and right padding, and each row counts
			// 19 plus the default top and bottom padding.
			return new Size((double)columns * (25.0 + StatsTableCell.Default.Padding.Left + StatsTableCell.Default.Padding.Right), (double)rows * (19.0 + StatsTableCell.Default.Padding.Top + StatsTableCell.Default.Padding.Bottom));
		}
	}
}
