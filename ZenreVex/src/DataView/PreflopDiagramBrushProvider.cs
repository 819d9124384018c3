using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The brushes drawn under and over the cells of a preflop diagram, made once for each size.
    /// </summary>
    public static class PreflopDiagramBrushProvider
    {
        private static readonly Dictionary<int, Brush> foregroundBrushes = new Dictionary<int, Brush>();
        private static Brush backgroundBrush;

        public static Brush GetBackgroundBrush(int sizeId)
        {
            if (backgroundBrush == null)
            {
                backgroundBrush = new SolidColorBrush(Color.FromRgb(0x1E, 0x1E, 0x1E));
                backgroundBrush.Freeze();
            }
            return backgroundBrush;
        }

        /// <summary>
        /// The grid lines, the hand names and the card ranks that the size shows, drawn over the
        /// whole diagram (with its band of card ranks, when shown).
        /// </summary>
        public static Brush GetForegroundBrush(int sizeId)
        {
            Brush brush;
            if (foregroundBrushes.TryGetValue(sizeId, out brush))
                return brush;

            var size = PreflopDiagramAllowedSizes.GetSize(sizeId);
            var shift = size.ShowCardMarkers ? 10d : 0d;
            var cell = size.Edge / 13d;
            var drawing = new DrawingGroup();
            // An invisible frame fixes the area of the drawing, so the brush lays it over the
            // diagram one to one.
            drawing.Children.Add(new GeometryDrawing(Brushes.Transparent, null, new RectangleGeometry(new Rect(0, 0, size.Edge + shift, size.Edge + shift))));

            if (size.ShowGrid)
            {
                var pen = new Pen(new SolidColorBrush(Color.FromArgb(0x60, 0, 0, 0)), 0.5);
                var lines = new GeometryGroup();
                for (var i = 1; i < 13; i++)
                {
                    lines.Children.Add(new LineGeometry(new Point(shift + i * cell, shift), new Point(shift + i * cell, shift + size.Edge)));
                    lines.Children.Add(new LineGeometry(new Point(shift, shift + i * cell), new Point(shift + size.Edge, shift + i * cell)));
                }
                drawing.Children.Add(new GeometryDrawing(null, pen, lines));
            }

            var textBrush = new SolidColorBrush(Color.FromArgb(0xB0, 0xFF, 0xFF, 0xFF));
            if (size.ShowAbbreviations)
            {
                for (var nmb = 0; nmb < 169; nmb++)
                    AddText(drawing, PreflopDiagramHelper.GetCellName((byte)nmb), textBrush, cell * 0.3,
                        new Rect(shift + nmb % 13 * cell, shift + nmb / 13 * cell, cell, cell));
            }

            if (size.ShowCardMarkers)
            {
                for (var i = 0; i < 13; i++)
                {
                    var rank = PreflopDiagramHelper.GetRank(i).ToString();
                    AddText(drawing, rank, textBrush, 8, new Rect(shift + i * cell, 0, cell, shift));
                    AddText(drawing, rank, textBrush, 8, new Rect(0, shift + i * cell, shift, cell));
                }
            }

            brush = new DrawingBrush(drawing) { Stretch = Stretch.Fill };
            brush.Freeze();
            foregroundBrushes.Add(sizeId, brush);
            return brush;
        }

        /// <summary>Draws the text centred in the rectangle.</summary>
        private static void AddText(DrawingGroup drawing, string text, Brush brush, double fontSize, Rect rect)
        {
            var formatted = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), fontSize, brush, 1);
            var geometry = formatted.BuildGeometry(new Point(rect.X + (rect.Width - formatted.Width) / 2, rect.Y + (rect.Height - formatted.Height) / 2));
            drawing.Children.Add(new GeometryDrawing(brush, null, geometry));
        }
    }
}
