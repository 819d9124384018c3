using System.Collections.Generic;
using System.Windows.Media;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Frozen solid brushes by colour and opacity, made once and shared.
    /// </summary>
    public class BrushCache
    {
        private readonly Dictionary<(Color, double), SolidColorBrush> brushes = new Dictionary<(Color, double), SolidColorBrush>();

        public SolidColorBrush GetBrush(Color color, double opacity = 1)
        {
            // The dictionary is not thread-safe, and callers may come from several threads.
            lock (brushes)
            {
                SolidColorBrush brush;
                if (!brushes.TryGetValue((color, opacity), out brush))
                {
                    brush = new SolidColorBrush(color) { Opacity = opacity };
                    // A frozen brush cannot change and can be used from any thread, which is what
                    // allows one instance to be shared.
                    brush.Freeze();
                    // The key is the exact colour and opacity, so 0.5 and 0.5000001 get separate
                    // brushes.
                    brushes.Add((color, opacity), brush);
                }
                return brush;
            }
        }
    }
}
