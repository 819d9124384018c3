/*
 * Maps a stat value to the colour of the first range that contains it; a missing value or no
 * matching range gives null.
 */
using ZenreVex.Model;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.DataView
{
    public class ColorRangesHelper
    {
        public static string GetColor(List<ColorRange> colorRanges, double? statValue)
        {
            if (!statValue.HasValue)
                return null;

            return colorRanges.FirstOrDefault(x => x.Range.Contains(statValue.Value))?.Color;
        }
    }
}
