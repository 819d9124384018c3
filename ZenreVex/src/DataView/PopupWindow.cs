using System.Windows;
using System.Windows.Media;
using Common;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A borderless window that opens beside the mouse, the given distance right of and below it,
    /// sized to its content and kept above other windows without taking the focus.
    /// </summary>
    public class PopupWindow : Window
    {
        public PopupWindow(double offsetX, double offsetY)
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            ShowActivated = false;
            Topmost = true;
            Background = "#FF2C2C2C".ToBrush();
            BorderBrush = "#FF555555".ToBrush();
            BorderThickness = new Thickness(1);

            var mouse = MousePositionProvider.GetMousePositionOnScreen();
            var dpi = VisualTreeHelper.GetDpi(this);
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = mouse.X / dpi.DpiScaleX + offsetX;
            Top = mouse.Y / dpi.DpiScaleY + offsetY;
        }
    }
}
