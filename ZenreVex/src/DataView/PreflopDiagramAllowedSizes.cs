using System.Collections.Generic;
using System.Linq;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Sizes from smallest to largest edge. Only the largest shows abbreviations and card markers.
    /// </summary>
    public static class PreflopDiagramAllowedSizes
    {
        public static readonly List<PreflopDiagramSize> Sizes = new List<PreflopDiagramSize>
        {
            new PreflopDiagramSize { Id = (int)PreflopDiagramSizes.NoGridNoAbbreviations, Edge = 91, CornerRadius = 2 },
            new PreflopDiagramSize { Id = (int)PreflopDiagramSizes.GridNoAbbreviations, Edge = 130, CornerRadius = 2, ShowGrid = true },
            new PreflopDiagramSize { Id = (int)PreflopDiagramSizes.Abbreviations, Edge = 260, ShowGrid = true, ShowAbbreviations = true, ShowCardMarkers = true }
        };

        public static PreflopDiagramSize GetSize(int id)
        {
            // An unknown id falls back to Sizes[0] instead of failing, so the first entry must
            // stay a usable default.
            return Sizes.FirstOrDefault(x => x.Id == id) ?? Sizes[0];
        }

        public static PreflopDiagramSize GetMaxSize()
        {
            return Sizes.OrderByDescending(x => x.Edge).First();
        }
    }
}
