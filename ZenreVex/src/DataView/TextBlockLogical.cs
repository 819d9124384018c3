using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A text in the given font.
    /// </summary>
    public class TextBlockLogical : FrameworkElementLogical
    {
        public string Text;
        /// <summary>
        /// Each instance clones the default, so changing one text's font touches neither the
        /// default nor other texts.
        /// </summary>
        public FontOptions FontOptions = FontOptions.Default.Clone();

        public override FrameworkElement GetRootView()
        {
            return SetProperties(new TextBlock { Text = Text }.WithFontOptions(FontOptions));
        }

        /// <summary>
        /// Reuses the existing TextBlock and updates only its text and font. Properties set by
        /// SetProperties stay as they were.
        /// </summary>
        public override FrameworkElement UpdateRootView(FrameworkElement rootView)
        {
            ((TextBlock)rootView).Do(x => x.Text = Text).WithFontOptions(FontOptions);
            return rootView;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
