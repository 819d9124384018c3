namespace ZenreVex.DataView
{
    /// <summary>
    /// How a preflop diagram is drawn: its edge, the rounding of its corners, and whether it shows
    /// the grid lines, the hand names in the cells and the card ranks beside it.
    /// </summary>
    public class PreflopDiagramSize
    {
        /// <summary>A value of PreflopDiagramSizes.</summary>
        public int Id;
        public double Edge;
        public double CornerRadius;
        public bool ShowGrid;
        public bool ShowAbbreviations;
        /// <summary>The card ranks are drawn in a band of 10 above and left of the diagram.</summary>
        public bool ShowCardMarkers;
    }
}
