namespace ZenreVex.DataView
{
    /// <summary>
    /// The 13x13 cells of a preflop diagram, numbered row * 13 + column from AA in the top left
    /// corner: pairs on the diagonal, suited hands above it, offsuit hands below.
    /// </summary>
    public static class PreflopDiagramHelper
    {
        private const string Ranks = "AKQJT98765432";

        /// <summary>The number of card combinations of the cell: 6 for a pair, 4 suited, 12 offsuit.</summary>
        public static int GetCellWeight(byte cellNmb)
        {
            int row = cellNmb / 13, column = cellNmb % 13;
            return row == column ? 6 : row < column ? 4 : 12;
        }

        /// <summary>The hand of the cell, such as "AKs", "QQ" or "T9o".</summary>
        public static string GetCellName(byte cellNmb)
        {
            int row = cellNmb / 13, column = cellNmb % 13;
            if (row == column)
                return new string(Ranks[row], 2);
            return row < column ? "" + Ranks[row] + Ranks[column] + "s" : "" + Ranks[column] + Ranks[row] + "o";
        }

        public static char GetRank(int index)
        {
            return Ranks[index];
        }
    }
}
