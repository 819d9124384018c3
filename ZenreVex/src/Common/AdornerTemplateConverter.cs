using System.Windows;

namespace ZenreVex.Common
{
    /// <summary>
    /// Picks the drag preview template from the data being dragged.
    /// </summary>
    public abstract class AdornerTemplateConverter
    {
        public abstract DataTemplate Convert(DragInfo dragInfo);
    }
}
