/*
 * Keeps a movable position on a StatsTable and reads the filter or expression stat stored in the
 * current cell. The position can change by offset, by matching a cell's text, or by searching for
 * a row or column title. Every move goes through Table.GetCell or To and replaces Cell. Moves that
 * land on no cell throw InvalidOperationException, and each move returns the cursor so calls can
 * chain. X and Y are read back from Cell, so Table must be set before any move, and a cursor with
 * no Cell reports 0, 0.
 */
using System;
using System.Linq;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Model.Helpers;

namespace ZenreVex.Packages
{
    public class StatsTableCursor
    {
        public StatsTable Table;
        public StatsTableCell Cell;

        public int X
        {
            // With no Cell the column reads as 0, so relative moves on a fresh cursor start from
            // column 0.
            get => Cell?.Column ?? 0;
            set
            {
                // Cell is assigned before the null check, so a failed move leaves Cell null and X
                // and Y then read 0.
                Cell = Table.GetCell(value, Y);
                if (Cell == null)
                    throw new InvalidOperationException($"Can't set cursor to an empty cell {value}; {Y}");
            }
        }

        public int Y
        {
            get => Cell?.Row ?? 0;
            set
            {
                Cell = Table.GetCell(X, value);
                if (Cell == null)
                    throw new InvalidOperationException($"Can't set cursor to a non existing cell {X}; {value}");
            }
        }

        public StatsTableCursor To(StatsTableCell cell)
        {
            if (cell == null)
                throw new ArgumentNullException(nameof(cell));

            Cell = cell;

            return this;
        }

        public StatsTableCursor To(int x, int y)
        {
            Cell = Table.GetCell(x, y);
            if (Cell == null)
                throw new InvalidOperationException($"Can't set cursor to a non existing cell {x}; {y}");
            return this;
        }

        public StatsTableCursor To(string cellText, bool ignoreCase = true)
        {
            // The first match in TextCellsSorted order wins, so when several cells share a text
            // that ordering decides the target.
            Cell = Table.TextCellsSorted.FirstOrDefault(x => CompareCellText(cellText, x.TextContent.Text, ignoreCase));
            if (Cell == null)
                throw new InvalidOperationException($"Can't set cursor to a non existing cell. {nameof(cellText)}={cellText}");

            return this;
        }

        /// <summary>
        /// Two nulls count as equal and one null does not. Otherwise newlines become spaces and
        /// both ends are trimmed, so with ignoreCase "Total\n" and " total" both reduce to "total"
        /// and match.
        /// </summary>
        public static bool CompareCellText(string text1, string text2, bool ignoreCase = true)
        {
            if (text1 == null)
                return text2 == null;

            if (text2 == null)
                return false;

            if (!ignoreCase)
                return text1.Replace("\n", " ").Trim() == text2.Replace("\n", " ").Trim();
            else
                return text1.Replace("\n", " ").Trim().ToLower() == text2.Replace("\n", " ").Trim().ToLower();
        }

        public StatsTableCursor Down(int dy = 1)
        {
            // The move goes through the Y setter, so stepping past the edge or onto a missing cell
            // throws instead of clamping.
            Y += dy;
            return this;
        }

        public StatsTableCursor Up(int dy = 1)
        {
            Y -= dy;
            return this;
        }

        public StatsTableCursor Right(int dx = 1)
        {
            X += dx;
            return this;
        }

        public StatsTableCursor Left(int dx = 1)
        {
            X -= dx;
            return this;
        }

        public StatsTableCursor RightTo99()
        {
            // Scans the current row to the right of the cursor for a textual cell whose trimmed
            // text is "99". For example, with 10 columns at X = 3 the range starts at column 4
            // with span 5.
            StatsTableCell ninetyNine = Table.GetCellsRange(X + 1, Y, Table.ColumnCount - X - 2, 0).FirstOrDefault(x => x.IsTextual && x.TextContent.Text?.Trim() == "99");
            if (ninetyNine == null)
                throw new InvalidOperationException($"99 cell not found to the right from {X}, {Y} ({Cell})");

            To(ninetyNine);

            return this;
        }

        public StatsTableCursor DownTo99()
        {
            // Does the same scan down the current column, with a span of RowCount - Y - 2 rows.
            StatsTableCell ninetyNine = Table.GetCellsRange(X, Y + 1, 0, Table.RowCount - Y - 2).FirstOrDefault(x => x.IsTextual && x.TextContent.Text?.Trim() == "99");
            if (ninetyNine == null)
                throw new InvalidOperationException($"99 cell not found to the down to {X}, {Y} ({Cell})");

            To(ninetyNine);

            return this;
        }

        public System.Collections.Generic.IEnumerable<StatsTableCell> GetCellsRange(int dx, int dy)
        {
            // Returns the block that GetCellsRange spans from the cursor by dx, dy, ordered by
            // StatsTableCellComparer.
            return Table.GetCellsRange(X, Y, dx, dy).OrderBy(x => x, new StatsTableCellComparer());
        }

        public System.Collections.Generic.IEnumerable<StatsTableCell> GetLeftCells()
        {
            // Returns the row's cells from column 0 across X columns, nearest column first, where
            // row titles to the left can be found.
            return Table.GetCellsRange(0, Y, X, 0).OrderByDescending(x => x.Column);
        }

        public StatsTableCell GetCell(int dx, int dy)
        {
            // Looks up a cell relative to the cursor without moving, so a missing cell comes back
            // as whatever GetCell returns rather than an exception.
            return Table.GetCell(X + dx, Y + dy);
        }

        public StatsTableCursor ToColumnStart()
        {
            To(X, 0);
            return this;
        }

        public StatsTableCursor ToRowStart()
        {
            To(0, Y);
            return this;
        }

        /// <summary>
        /// Move up to find local column start
        /// </summary>
        public StatsTableCursor ToLocalColumnStart()
        {
            // Each pass tests the cell fetched on the previous pass before fetching the next one
            // up, so the first textual cell above wins. From Y = 3 with rows 2 and 1 non-textual,
            // passes fetch rows 2, 1 and 0, and the fourth pass moves to row 0 whatever it holds.
            // When Y is 0 nothing is fetched and GetCell(X, 0) is used; To throws
            // ArgumentNullException if that is null.
            StatsTableCell prevCell = null;
            int prevY = Y - 1;
            while (true)
            {
                if (prevCell != null && prevCell.IsTextual)
                {
                    To(prevCell);
                    return this;
                }
                else if (prevY >= 0)
                {
                    prevCell = Table.GetCell(X, prevY);
                    prevY--;
                }
                else
                {
                    To(prevCell ?? Table.GetCell(X, 0));
                    return this;
                }
            }
        }

        public StatsTableCursor ToRowUp(string rowName)
        {
            StatsTableCell prev = null;
            for (int y = Y - 1; y >= 0; y--)
            {
                prev = Table.GetCell(X, y);
                // A row matches only if the cursor's column has a cell there and some cell to its
                // left carries rowName. Rows without a cell in this column are skipped even if
                // titled.
                if (prev != null && Table.GetCellsRange(0, y, X, 0).Any(x => CompareCellText(rowName, x.TextContent?.Text)))
                {
                    To(prev);
                    return this;
                }
            }

            throw new InvalidOperationException($"Can't find row with title {rowName} upper then {Y}");
        }

        public StatsTableCursor ToRowDown(string rowName)
        {
            StatsTableCell prev = null;
            for (int y = Y + 1; y < Table.RowCount; y++)
            {
                // Mirrors ToRowUp downward, stopping before RowCount.
                prev = Table.GetCell(X, y);
                if (prev != null && Table.GetCellsRange(0, y, X, 0).OrderBy(x => x, new StatsTableCellComparer()).Any(x => CompareCellText(rowName, x.TextContent?.Text)))
                {
                    To(prev);
                    return this;
                }
            }

            throw new InvalidOperationException($"Can't find row with title {rowName} down to {Y}");
        }

        public StatsTableCursor ToColumnRight(string columnName)
        {
            StatsTableCell prev = null;
            for (int x = X + 1; x < Table.ColumnCount; x++)
            {
                prev = Table.GetCell(x, Y);
                // The title is looked for in column x from row 0 across Y rows, that is, in the
                // header cells above the cursor's row.
                if (prev != null && Table.GetCellsRange(x, 0, 0, Y).OrderBy(c => c, new StatsTableCellComparer()).Any(c => CompareCellText(columnName, c.TextContent?.Text)))
                {
                    To(prev);
                    return this;
                }
            }

            throw new InvalidOperationException($"Can't find row with title {columnName} righter then {Cell}");
        }

        public Filter RetrieveStatOrThrow()
        {
            // Throws when Cell is null or holds no ContentFilterId, and puts the row and column
            // names in the message. Otherwise the id is resolved through GetFilter.
            if (!(Cell?.ContentFilterId ?? null).HasValue)
                throw new InvalidOperationException($"No filter in cell ({Cell}) [{Table.GetColumnName(Cell)}] [{Table.GetRowName(Cell)}]");
            return (Cell?.ContentFilterId ?? null).Value.GetFilter();
        }

        public ExpressionStat RetrieveExpressionStatOrThrow()
        {
            // Follows the same rule as RetrieveStatOrThrow, resolving ContentExpressionStatId with
            // GetEntityOrThrow.
            if (!(Cell?.ContentExpressionStatId ?? null).HasValue)
                throw new InvalidOperationException($"No expression stat in cell ({Cell}) [{Table.GetColumnName(Cell)}] [{Table.GetRowName(Cell)}]");
            return (Cell?.ContentExpressionStatId ?? null).Value.GetEntityOrThrow<ExpressionStat>();
        }
    }
}
