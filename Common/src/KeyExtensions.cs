using System.Windows.Input;

namespace Common
{
    public static class KeyExtensions
    {
        public static bool IsArrow(this Key key)
        {
            // True only for Left, Up, Right and Down; Home, PageUp and the like are excluded.
            return key == Key.Left || key == Key.Up || key == Key.Right || key == Key.Down;
        }
    }
}
