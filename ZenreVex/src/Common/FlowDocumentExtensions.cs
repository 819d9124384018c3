/*
 * Tells whether a rich-text document has any visible content.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Documents;

namespace ZenreVex.Common
{
    public static class FlowDocumentExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEmpty(this FlowDocument doc, int maxSymbolsToBeEmpty = 2)
        {
            foreach (var paragraph in doc.Blocks.OfType<Paragraph>())
            {
                // Only direct inlines of top-level paragraphs are checked: a non-blank Run or any
                // embedded UI element counts as content, and other block types are ignored.
                if (paragraph.Inlines.OfType<Run>().Any(x => !string.IsNullOrWhiteSpace(x.Text)))
                    return false;
                if (paragraph.Inlines.OfType<InlineUIContainer>().Any())
                    return false;
            }
            return true;
        }
    }
}
