namespace ZenreVex.Database
{
    /// <summary>
    /// Base stats of one player.
    /// </summary>
    public class PlayerBaseStats
    {
        /// <summary>
        /// Voluntarily put money in pot, in percent.
        /// </summary>
        public double Vpip;
    }
}
