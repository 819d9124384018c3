using System.Windows;

namespace ZenreVex.Common
{
    public static class ThicknessHelper
    {
        /// <summary>
        /// A thickness of 1 on each chosen edge and 0 on the others.
        /// </summary>
        public static Thickness Create(bool left, bool top, bool right, bool bottom)
        {
            return new Thickness(left ? 1 : 0, top ? 1 : 0, right ? 1 : 0, bottom ? 1 : 0);
        }

        public static SerializableThickness ToSerializableThickness(this Thickness thickness)
        {
            // Edges are copied one to one in the same order.
            return new SerializableThickness(thickness.Left, thickness.Top, thickness.Right, thickness.Bottom);
        }

        public static Thickness Multiply(this Thickness thickness, double factor)
        {
            // Each edge is scaled on its own: (1, 0, 2, 0) times 3 gives (3, 0, 6, 0).
            return new Thickness(thickness.Left * factor, thickness.Top * factor, thickness.Right * factor, thickness.Bottom * factor);
        }
    }
}
