using System.Windows.Controls;
using System.Windows.Documents;

namespace Common
{
    public static class TextBlockExtensions
    {
        /// <summary>
        /// Adds the inlines after the text block's own, and returns the text block.
        /// </summary>
        public static TextBlock WithInlines(this TextBlock textBlock, params Inline[] inlines)
        {
            textBlock.Inlines.AddRange(inlines);
            return textBlock;
        }
    }
}
