using System.Windows;
using Common;

namespace ZenreVex.DataView
{
    public static class MouseHelper
    {
        /// <summary>
        /// The cursor's position on the screen, in pixels.
        /// </summary>
        public static Point GetMousePositionOnScreen()
        {
            return MousePositionProvider.GetMousePositionOnScreen();
        }
    }
}
