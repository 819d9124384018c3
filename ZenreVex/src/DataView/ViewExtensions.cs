using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using MaterialDalronexDesign;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Short forms for building views in code.
    /// </summary>
    public static class ViewExtensions
    {
        /// <summary>
        /// The brush of a colour such as "#2C2C2C" or "Transparent".
        /// </summary>
        public static Brush ToBrush(this string color)
        {
            // Parses with BrushConverter. A colour it can't read throws.
            return (Brush)new BrushConverter().ConvertFromString(color);
        }

        public static Brush ToBrush(this string color, double opacity)
        {
            var brush = color.ToBrush();
            brush.Opacity = opacity;
            return brush;
        }

        /// <summary>
        /// Gives the run's foreground the opacity; returns the run. A full opacity leaves the
        /// foreground as it is.
        /// </summary>
        public static Run WithForegroundOpacity(this Run run, double opacity)
        {
            // An opacity of 1 or more returns the run untouched, keeping its foreground brush as
            // it is.
            if (opacity >= 1)
                return run;
            // CloneCurrentValue gives an unfrozen copy, so a frozen or shared foreground can
            // change here without affecting other runs.
            var brush = run.Foreground.CloneCurrentValue();
            brush.Opacity = opacity;
            run.Foreground = brush;
            return run;
        }

        public static ColumnDefinition ToColumnDefinition(this GridLength width)
        {
            return new ColumnDefinition { Width = width };
        }

        public static RowDefinition ToRowDefinition(this GridLength height)
        {
            return new RowDefinition { Height = height };
        }

        public static ColumnDefinition WithMinWidth(this ColumnDefinition column, double minWidth)
        {
            column.MinWidth = minWidth;
            return column;
        }

        public static RowDefinition WithMinHeight(this RowDefinition row, double minHeight)
        {
            row.MinHeight = minHeight;
            return row;
        }

        public static void AddColumns(this Grid grid, int count)
        {
            // Auto width, so each column sizes to its content.
            for (var i = 0; i < count; i++)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        }

        public static void AddRows(this Grid grid, int count)
        {
            for (var i = 0; i < count; i++)
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        }

        /// <summary>
        /// Adds the element to the grid at the column and row; returns the element.
        /// </summary>
        public static T AddChild<T>(this Grid grid, T element, int column, int row) where T : UIElement
        {
            // Column comes before row here. AddChild(x, 1, 0) places x in column 1, row 0.
            Grid.SetColumn(element, column);
            Grid.SetRow(element, row);
            grid.Children.Add(element);
            return element;
        }

        public static T WithChildren<T>(this T panel, params UIElement[] children) where T : Panel
        {
            foreach (var child in children)
                panel.Children.Add(child);
            return panel;
        }

        public static ClippingBorder PackIntoClippingBorder(this FrameworkElement element)
        {
            // Clips the element to corners of radius 2.
            return new ClippingBorder { CornerRadius = new CornerRadius(2), Child = element };
        }

        public static T WithMargin<T>(this T element, double left, double top, double right, double bottom) where T : FrameworkElement
        {
            element.Margin = new Thickness(left, top, right, bottom);
            return element;
        }

        public static T AlignToLeft<T>(this T element) where T : FrameworkElement
        {
            element.HorizontalAlignment = HorizontalAlignment.Left;
            return element;
        }

        public static T AlignLeftCenter<T>(this T element) where T : FrameworkElement
        {
            element.HorizontalAlignment = HorizontalAlignment.Left;
            element.VerticalAlignment = VerticalAlignment.Center;
            return element;
        }

        /// <summary>
        /// Opens the preflop diagram of the options' filter in a popup while the mouse rests on the
        /// element; returns the element.
        /// </summary>
        public static T WithPreflopDiagramOnHover<T>(this T element, PreflopDiagramOptions options, StatisticsViewData data, StatisticsViewContext context,
            bool isInverted, int preflopActionId) where T : FrameworkElement
        {
            // The window and diagram are built in a factory handed to the controller, so nothing
            // is built until the controller calls it.
            new PopupTreeController(element, () => new PopupWindow(5, 5)
            {
                Content = ManualTreeHelper.BuildVisualTree(null, new PreflopDiagramViewLogical(options, data, context, isInverted, preflopActionId, null), null)
            });
            return element;
        }
    }
}
