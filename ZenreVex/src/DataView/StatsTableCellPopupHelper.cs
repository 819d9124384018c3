using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The popups a stats table cell opens: the popup of its stat, or the popup profile assigned
    /// to it.
    /// </summary>
    public static class StatsTableCellPopupHelper
    {
        /// <summary>
        /// The popup of the filter's stat, with its preflop diagram when the stat has preflop
        /// hands.
        /// </summary>
        public static Window GetFilterStatPopupWindow(StatCellContent statCellContent, StatisticsViewData data, StatisticsViewContext context)
        {
            context.IsStatsPopup = true;
            var hasPreflopDiagram = data.StatData?.PreflopDiagramData != null && !data.StatData.PreflopDiagramData.IsEmpty();
            return WindowsPositionHelper.ReduceHeightToFitWorkingArea(new PopupWindow(5, 5)
            {
                Content = hasPreflopDiagram ? new PreflopStatPopupView(statCellContent, data, context) : new StatPopupView(statCellContent, data, context)
            });
        }

        /// <summary>
        /// The popup profile of the id laid out for the data; null when there is no such profile.
        /// </summary>
        public static Window GetAssignedPopupWindow(int popupId, StatisticsViewData data, StatisticsViewContext context)
        {
            var popupProfile = popupId.GetEntity<PopupProfile>();
            if (popupProfile == null)
                return null;

            return WindowsPositionHelper.ReduceHeightToFitWorkingArea(new PopupWindow(5, 5)
            {
                Content = ManualTreeHelper.BuildVisualTree(null, new MainPopupLogical(data, context, popupProfile), null)
            }).ToMoveWindowByLeftMouse();
        }

        /// <summary>
        /// A left click on the element opens the assigned popup.
        /// </summary>
        public static void AssignPopupOnClick(FrameworkElement element, int popupId, StatisticsViewData data, StatisticsViewContext context)
        {
            element.MouseLeftButtonUp += (s, e) =>
            {
                var window = GetAssignedPopupWindow(popupId, data, context);
                if (window == null)
                    return;
                PinableWindowHelper.SetIsPinned(window, true);
                window.Show();
                e.Handled = true;
            };
        }
    }
}
