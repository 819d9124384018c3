using ZenreVex.Poker;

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
        public double Vpip => Percent(VpipCases, VpipOpps);

        public double Pfr => Percent(PfrCases, VpipOpps);

        public double Limp => Percent(LimpCases, LimpOpps);

        /// <summary>
        /// Counts one hand the player acted in preflop: VPIP when he called or raised first, PFR
        /// when he raised, limp when he called first in an unopened pot. A hand he didn't act in
        /// counts nowhere.
        /// </summary>
        public void AddPreflop(PreflopActionRows row, PreflopActionFacing facing)
        {
            if (row == PreflopActionRows.None)
                return;
            string actions = row.ToString();
            VpipOpps++;
            if (actions[0] == 'R' || actions[0] == 'C')
                VpipCases++;
            if (actions.Contains('R'))
                PfrCases++;
            if (facing == PreflopActionFacing.Unopened)
            {
                LimpOpps++;
                if (actions[0] == 'C')
                    LimpCases++;
            }
        }

        private static double Percent(int cases, int opps)
        {
            return opps == 0 ? 0 : 100.0 * cases / opps;
        }
    }
}
