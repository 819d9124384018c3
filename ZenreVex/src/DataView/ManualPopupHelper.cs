using System;
using System.Windows;
using Common;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Gives a popup window built from logic the behaviour of the program's popups.
    /// </summary>
    public static class ManualPopupHelper
    {
        /// <summary>
        /// The window moves by the left mouse (and is pinned by the move when the holder says so),
        /// and it roots a popup tree: it and the unpinned popups opened from it close when the
        /// pointer leaves them all. The popup's logic gives up its elements when the window closes.
        /// </summary>
        public static void InitializePopup(Window window, PopupWindowLogical holder, FrameworkElementLogical popup, PopupPositionType positionType)
        {
            window.ToMoveWindowByLeftMouse();
            PinableWindowHelper.ToPinOnMoved(window, holder.PinOnMoved);
            PopupTreeHelper.SetGuid(window, Guid.NewGuid());
            window.MouseLeave += PopupTreeHelper.OnMouseLeavePopup;
            window.Closed += (s, e) => popup.RootView = null;
        }
    }
}
