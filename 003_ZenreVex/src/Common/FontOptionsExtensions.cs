using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ZenreVex.Common
{
    public static class FontOptionsExtensions
    {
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
