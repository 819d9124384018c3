using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ZenreVex.Common
{
    public static class FontOptionsExtensions
    {
        private static readonly DependencyProperty valueProperty = DependencyProperty.RegisterAttached(
            "Value", typeof(object), typeof(FontOptionsExtensions), new PropertyMetadata(null, OnValueChanged));

        extension(FontOptions)
        {
            /// <summary>
            /// Attached to a text block or text box: the view model of the font options it is shown
            /// in, bound as "FontOptions.Value" of a cell content.
            /// </summary>
            public static DependencyProperty ValueProperty => valueProperty;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FontOptions font = (e.NewValue as global::Common.ViewModelBase<FontOptions>)?.GetModel();
            if (font == null)
                return;
            if (d is TextBlock textBlock)
            {
                textBlock.WithFontOptions(font);
            }
            else if (d is Control control)
            {
                control.FontSize = font.FontSize;
                if (font.Foreground != null)
                    control.Foreground = (Brush)new BrushConverter().ConvertFromString(font.Foreground);
            }
        }

        /// <summary>
        /// Applies the font to the run and returns the run.
        /// </summary>
        public static Run WithFontOptions(this Run run, FontOptions font)
        {
            run.FontSize = font.FontSize;
            if (font.Foreground != null)
                run.Foreground = (Brush)new BrushConverter().ConvertFromString(font.Foreground);
            if (font.IsUnderlined)
                run.TextDecorations = TextDecorations.Underline;
            return run;
        }

        /// <summary>
        /// Applies the font to the text block and returns the text block.
        /// </summary>
        public static TextBlock WithFontOptions(this TextBlock textBlock, FontOptions font)
        {
            textBlock.FontSize = font.FontSize;
            if (font.Foreground != null)
                textBlock.Foreground = (Brush)new BrushConverter().ConvertFromString(font.Foreground);
            textBlock.TextDecorations = font.IsUnderlined ? TextDecorations.Underline : null;
            return textBlock;
        }
    }
}
