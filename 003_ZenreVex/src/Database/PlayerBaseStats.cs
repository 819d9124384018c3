namespace ZenreVex.Database
{
    /// <summary>
    /// Base stats of one player: preflop counters over his hands.
    /// </summary>
    public class PlayerBaseStats
    {
        public int VpipCases;
        public int PfrCases;
        public int VpipOpps;
        public int LimpCases;
        public int LimpOpps;
        public int Hands;

        /// <summary>
        /// Voluntarily put money in pot, in percent: 0 without opportunities.
        /// </summary>
        public double Vpip => VpipOpps == 0 ? 0 : 100.0 * VpipCases / VpipOpps;
    }
}
