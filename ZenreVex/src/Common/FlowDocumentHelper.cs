/*
 * Attached property that makes a bound Paragraph the whole content of a FlowDocument, replacing
 * all of its blocks on each new value.
 */
using System.Windows;
using System.Windows.Documents;

namespace ZenreVex.Common
{
    public class FlowDocumentHelper
    {
        public static readonly DependencyProperty ParagraphProperty =
            DependencyProperty.RegisterAttached("Paragraph", typeof(Paragraph), typeof(FlowDocumentHelper),
                    new PropertyMetadata(null, OnSetParagraphCallback));

        public static Paragraph GetParagraph(DependencyObject obj)
        {
            return (Paragraph)obj.GetValue(ParagraphProperty);
        }

        public static void SetParagraph(DependencyObject obj, Paragraph value)
        {
            obj.SetValue(ParagraphProperty, value);
        }

        /// <summary>
        /// Casts to FlowDocument, so the property is meant for documents; it clears every block and
        /// adds the paragraph read back from the property, which is the new value.
        /// </summary>
        private static void OnSetParagraphCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            FlowDocument doc = obj as FlowDocument;
            doc.Blocks.Clear();
            doc.Blocks.Add(GetParagraph(obj));
        }
    }
}
