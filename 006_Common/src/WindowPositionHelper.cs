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
