using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Draws the cells of a preflop diagram, 13 by 13: a cell of raises in red, of calls in green,
    /// and one with both split between the two by their share; the drawn element of a cell is the
    /// list of its hands.
    /// </summary>
    public class PreflopDiagramDataRendered : FrameworkElement, IDrawnElementsHitTester
    {
        private static readonly Color RaiseColor = Color.FromRgb(0xE5, 0x39, 0x35);
        private static readonly Color CallColor = Color.FromRgb(0x43, 0xA0, 0x47);

        private readonly Dictionary<byte, PreflopDiagramCellRenderData> cells;
        private readonly double cellEdge;
        private readonly BrushCache brushCache;
        private readonly PreflopDiagramSize size;

        public PreflopDiagramDataRendered(List<PreflopDiagramCellRenderData> cells, double cellEdge, BrushCache brushCache, PreflopDiagramSize size)
        {
            this.cells = cells.GroupBy(x => x.CellNmb).ToDictionary(x => x.Key, x => x.First());
            this.cellEdge = cellEdge;
            this.brushCache = brushCache;
            this.size = size;
            Width = Height = 13 * cellEdge;
        }

        protected override void OnRender(DrawingContext dc)
        {
            // A transparent fill keeps the empty cells hit-testable.
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, 13 * cellEdge, 13 * cellEdge));
            foreach (var cell in cells.Values)
            {
                var rect = new Rect(cell.Column * cellEdge, cell.Row * cellEdge, cellEdge, cellEdge);
                var raises = cell.RaiseHands.Count;
                var calls = cell.CallHands.Count;
                if (raises + calls > 0)
                {
                    // The raise part takes the top of the cell by its share of the hands.
                    var raiseHeight = rect.Height * raises / (raises + calls);
                    if (raises > 0)
                        dc.DrawRectangle(brushCache.GetBrush(RaiseColor, cell.RaiseFill), null, new Rect(rect.X, rect.Y, rect.Width, raiseHeight));
                    if (calls > 0)
                        dc.DrawRectangle(brushCache.GetBrush(CallColor, cell.CallFill), null, new Rect(rect.X, rect.Y + raiseHeight, rect.Width, rect.Height - raiseHeight));
                }
                if (cell.HighlightBrush != null)
                    dc.DrawRectangle(null, new Pen(cell.HighlightBrush, 1), rect);
            }
        }

        public object GetHitedDrawnElement(Point point)
        {
            if (point.X < 0 || point.Y < 0)
                return null;
            int column = (int)(point.X / cellEdge), row = (int)(point.Y / cellEdge);
            if (column > 12 || row > 12)
                return null;
            PreflopDiagramCellRenderData cell;
            return cells.TryGetValue((byte)(row * 13 + column), out cell) && cell.Hands.Count > 0 ? cell.Hands : null;
        }
    }
}
