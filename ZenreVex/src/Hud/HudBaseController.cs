using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Shows HUDs over the table windows of the poker client, each in a transparent window of its
    /// own that the table window owns, so it stays over the table and goes with it when the table
    /// is minimized. Watches the tables it shows HUDs on and tells when one moves, changes its
    /// size or closes. Used on the UI thread.
    /// </summary>
    public class HudBaseController
    {
        private const int WsPopup = unchecked((int)0x80000000);
        private const int WsVisible = 0x10000000;
        private const int WsExTopmost = 0x00000008;
        private const int WsExToolWindow = 0x00000080;
        private const int WsExNoActivate = 0x08000000;

        /// <summary>
        /// How often the tables are looked at.
        /// </summary>
        private static readonly TimeSpan WatchInterval = TimeSpan.FromMilliseconds(100);

        private readonly Dictionary<IntPtr, Rect> _tableAreas = new Dictionary<IntPtr, Rect>();
        private DispatcherTimer _timer;

        public event Action<IntPtr> WindowSizeChanged;
        public event Action<IntPtr> WindowMoved;
        public event Action<IntPtr> WindowClosed;

        /// <summary>
        /// Shows the content over the table's client area and the gaps around it, in pixels, and
        /// starts watching the table; null when the table has no client area.
        /// </summary>
        public HwndSource ShowHudBaseOnWindow(IntPtr tableHwnd, FrameworkElement content, int gapX, int gapY, bool isTopmost)
        {
            var area = WinApiHelper.GetClientArea(tableHwnd);
            if (area == null)
                return null;

            var parameters = new HwndSourceParameters("Hud")
            {
                // A popup window with a parent is owned by it, not put inside it.
                ParentWindow = tableHwnd,
                WindowStyle = WsPopup | WsVisible,
                ExtendedWindowStyle = WsExToolWindow | WsExNoActivate | (isTopmost ? WsExTopmost : 0),
                UsesPerPixelOpacity = true,
                PositionX = ((int)area.Value.Left).FromDpiPixelsToPixels() - gapX,
                PositionY = ((int)area.Value.Top).FromDpiPixelsToPixels() - gapY,
                Width = ((int)area.Value.Width).FromDpiPixelsToPixels() + 2 * gapX,
                Height = ((int)area.Value.Height).FromDpiPixelsToPixels() + 2 * gapY
            };
            var hwndSource = new HwndSource(parameters) { RootVisual = content };

            _tableAreas[tableHwnd] = area.Value;
            if (_timer == null)
                _timer = new DispatcherTimer(WatchInterval, DispatcherPriority.Normal, OnWatchTimerTick, Dispatcher.CurrentDispatcher);
            _timer.Start();

            return hwndSource;
        }

        private void OnWatchTimerTick(object sender, EventArgs e)
        {
            foreach (var tableHwnd in _tableAreas.Keys.ToList())
            {
                if (!WinApiHelper.IsWindow(tableHwnd))
                {
                    _tableAreas.Remove(tableHwnd);
                    WindowClosed?.Invoke(tableHwnd);
                    continue;
                }

                // A minimized table keeps its last area until it is shown again.
                var area = WinApiHelper.GetClientArea(tableHwnd);
                if (area == null)
                    continue;

                var lastArea = _tableAreas[tableHwnd];
                _tableAreas[tableHwnd] = area.Value;
                if (area.Value.Size != lastArea.Size)
                    WindowSizeChanged?.Invoke(tableHwnd);
                else if (area.Value.Location != lastArea.Location)
                    WindowMoved?.Invoke(tableHwnd);
            }

            if (_tableAreas.Count == 0)
                _timer.Stop();
        }
    }
}
