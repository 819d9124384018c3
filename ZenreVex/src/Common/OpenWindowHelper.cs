using System;
using System.Linq;
using System.Windows;

namespace ZenreVex.Common
{
    /// <summary>
    /// Keeps one window of a kind open: a window already open is brought to the front instead of
    /// opening another.
    /// </summary>
    public static class OpenWindowHelper
    {
        public static T OpenWindowOrActivate<T>(Func<T> initMethod) where T : Window
        {
            var window = Application.Current.Windows.OfType<T>().FirstOrDefault();
            if (window == null)
            {
                window = initMethod();
                window.Show();
            }

            window.Activate();
            return window;
        }
    }
}
