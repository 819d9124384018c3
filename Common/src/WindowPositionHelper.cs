using System.Windows;
using System.Windows.Media;

namespace Common
{
    /// <summary>
    /// Places windows on the screen.
    /// </summary>
    public static class WindowPositionHelper
    {
        /// <summary>
        /// Opens the window at the mouse moved by the offset, and once its size is known moves it
        /// back inside the working area of the screen where it would run off it.
        /// </summary>
        public static T SetToOpenNearMouseToFitMonitor<T>(T wnd, double offsetX, double offsetY) where T : Window
        {
            var mouse = MousePositionProvider.GetMousePositionOnScreen();
            var dpi = VisualTreeHelper.GetDpi(wnd);
            wnd.WindowStartupLocation = WindowStartupLocation.Manual;
            wnd.Left = mouse.X / dpi.DpiScaleX + offsetX;
            wnd.Top = mouse.Y / dpi.DpiScaleY + offsetY;
            wnd.Loaded += (s, e) =>
            {
                var area = SystemParameters.WorkArea;
                wnd.Left = System.Math.Max(area.Left, System.Math.Min(wnd.Left, area.Right - wnd.ActualWidth));
                wnd.Top = System.Math.Max(area.Top, System.Math.Min(wnd.Top, area.Bottom - wnd.ActualHeight));
            };
            return wnd;
        }

        /// <summary>
        /// The window opens centred on the mouse pointer, kept inside the work area.
        /// </summary>
        public static T SetOpenInCenterMouse<T>(this T wnd) where T : Window
        {
            wnd.WindowStartupLocation = WindowStartupLocation.Manual;
            wnd.Loaded += (s, e) =>
            {
                Point mouse = MousePositionProvider.GetMousePositionOnScreen();
                Matrix fromDevice = PresentationSource.FromVisual(wnd)?.CompositionTarget?.TransformFromDevice ?? Matrix.Identity;
                mouse = fromDevice.Transform(mouse);
                Rect area = SystemParameters.WorkArea;
                wnd.Left = System.Math.Max(area.Left, System.Math.Min(mouse.X - wnd.ActualWidth / 2, area.Right - wnd.ActualWidth));
                wnd.Top = System.Math.Max(area.Top, System.Math.Min(mouse.Y - wnd.ActualHeight / 2, area.Bottom - wnd.ActualHeight));
            };
            return wnd;
        }
    }
}
