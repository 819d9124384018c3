using System.Runtime.InteropServices;
using System.Windows;

namespace Common
{
    public static class MousePositionProvider
    {
        /// <summary>
        /// Sequential layout so the two ints match the native POINT struct field for field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(out POINT point);

        /// <summary>
        /// The cursor's position on the screen, in pixels.
        /// </summary>
        public static Point GetMousePositionOnScreen()
        {
            GetCursorPos(out var point);
            // Screen pixels, not WPF device-independent units; the two differ under display
            // scaling.
            return new Point(point.X, point.Y);
        }
    }
}
