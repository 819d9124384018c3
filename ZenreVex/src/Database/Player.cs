using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// A row of the players table: a nickname in a room with its base stats.
    /// </summary>
    public class Player
    {
        public Rooms Room;
        public string Nickname;
        public PlayerBaseStats BaseStats;
    }
}
