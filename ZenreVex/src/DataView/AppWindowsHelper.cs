using System;
using System.Linq;
using System.Windows;

namespace ZenreVex.DataView
{
    public static class AppWindowsHelper
    {
        /// <summary>
        /// Closes every window of the application that the predicate picks.
        /// </summary>
        public static void CloseWindows(Func<Window, bool> predicate)
        {
            // Copied first, since closing a window removes it from the collection.
            foreach (var window in Application.Current.Windows.OfType<Window>().Where(predicate).ToList())
                window.Close();
        }
    }
}
