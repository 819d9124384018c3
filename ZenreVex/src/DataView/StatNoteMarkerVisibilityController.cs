using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Marks the text of a stat, in italics, when the player has notes on the stat's filter or on
    /// one of the scope filters given (0 for none).
    /// </summary>
    public class StatNoteMarkerVisibilityController
    {
        /// <summary>
        /// An attached property that keeps the controller on its text block. It has no change
        /// callback, so setting it restyles nothing.
        /// </summary>
        public static readonly DependencyProperty StatNoteMarkerVisibilityControllerProperty =
            DependencyProperty.RegisterAttached("StatNoteMarkerVisibilityController", typeof(StatNoteMarkerVisibilityController),
                typeof(StatNoteMarkerVisibilityController), new PropertyMetadata(null));

        public static StatNoteMarkerVisibilityController GetStatNoteMarkerVisibilityController(DependencyObject obj)
        {
            return (StatNoteMarkerVisibilityController)obj.GetValue(StatNoteMarkerVisibilityControllerProperty);
        }

        public static void SetStatNoteMarkerVisibilityController(DependencyObject obj, StatNoteMarkerVisibilityController value)
        {
            obj.SetValue(StatNoteMarkerVisibilityControllerProperty, value);
        }

        public readonly bool IsMarkerVisible;

        /// <summary>
        /// The marker is decided once, here; later changes to FilterIdsWithNotes don't restyle the
        /// text.
        /// </summary>
        public StatNoteMarkerVisibilityController(TextBlock textBlock, StatisticsViewData data, int filterId, int bbScopeId, int positionScopeId, int statScopeId1, int statScopeId2)
        {
            var ids = data.FilterIdsWithNotes;
            // A zero id is skipped, so an unset scope never matches. With no notes list, the
            // marker is off.
            IsMarkerVisible = ids != null && new[] { filterId, bbScopeId, positionScopeId, statScopeId1, statScopeId2 }.Any(x => x != 0 && ids.Contains(x));
            textBlock.FontStyle = IsMarkerVisible ? FontStyles.Italic : FontStyles.Normal;
        }
    }
}
