using System.Windows;

namespace Common
{
    /// <summary>
    /// Places windows where they open.
    /// </summary>
    public static class WindowPositionHelper
    {
        /// <summary>
        /// Opens the window centred on the mouse pointer.
        /// </summary>
        public static T SetOpenInCenterMouse<T>(T wnd) where T : Window
        {
            wnd.WindowStartupLocation = WindowStartupLocation.Manual;
            wnd.Loaded += (sender, args) =>
            {
                var mouse = MousePositionProvider.GetMousePositionOnScreen();
                wnd.Left = mouse.X - wnd.ActualWidth / 2;
                wnd.Top = mouse.Y - wnd.ActualHeight / 2;
            };
            return wnd;
        }
    }
}
