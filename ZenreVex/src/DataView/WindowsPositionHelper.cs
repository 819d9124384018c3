using System.Windows;

namespace ZenreVex.DataView
{
    public static class WindowsPositionHelper
    {
        /// <summary>
        /// Keeps the window no taller than the working area of the screen, so a long popup does
        /// not run off the screen; returns the window.
        /// </summary>
        public static T ReduceHeightToFitWorkingArea<T>(T wnd) where T : Window
        {
            wnd.MaxHeight = SystemParameters.WorkArea.Height;
            return wnd;
        }
    }
}
