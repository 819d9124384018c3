namespace ZenreVex.Properties
{
    /// <summary>
    /// Poker texts shown to the user.
    /// </summary>
    public static class Poker
    {
        public static string UnknownBuyin => "Unknown buy-in";
        public static string Opportunities => "Opportunities";
        public static string Rooms => "Rooms";
    }
}
