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
            return run;
        }
    }
}
