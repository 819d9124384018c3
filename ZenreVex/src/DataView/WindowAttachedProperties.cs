using System;
using System.Windows;
using System.Windows.Input;

namespace ZenreVex.DataView
{
    public static class WindowAttachedProperties
    {
        /// <summary>
        /// A left click on the window, that is a press and release without moving the window,
        /// closes it when value is true and condition, if given, holds; returns the window.
        /// </summary>
        public static T ToCloseOnLeftClick<T>(T wnd, bool value, Func<bool> condition) where T : Window
        {
            if (!value)
                return wnd;

            var pressedAt = new Point(double.NaN, double.NaN);
            wnd.PreviewMouseLeftButtonDown += (s, e) => pressedAt = new Point(wnd.Left, wnd.Top);
            wnd.MouseLeftButtonUp += (s, e) =>
            {
                if (pressedAt == new Point(wnd.Left, wnd.Top) && (condition == null || condition()))
                    wnd.Close();
            };
            return wnd;
        }
    }
}
