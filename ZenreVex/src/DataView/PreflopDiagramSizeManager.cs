using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public static class PreflopDiagramSizeManager
    {
        /// <summary>The size new preflop diagrams are drawn in.</summary>
        public static PreflopDiagramSize CurrentSize = PreflopDiagramAllowedSizes.GetSize((int)PreflopDiagramSizes.GridNoAbbreviations);
    }
}
