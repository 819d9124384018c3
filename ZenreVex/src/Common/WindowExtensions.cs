using System;
using System.Windows;

namespace ZenreVex.Common
{
    public static class WindowExtensions
    {
        /// <summary>
        /// Runs the collect action once the window is closed, for windows that hold much data;
        /// returns the window.
        /// </summary>
        public static T ToForceGCOnClosed<T>(this T wnd, Action collect) where T : Window
        {
            wnd.Closed += (s, e) => collect();
            return wnd;
        }
    }
}
