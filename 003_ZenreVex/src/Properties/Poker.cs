namespace ZenreVex.Properties
{
    /// <summary>
    /// Poker texts shown to the user.
    /// </summary>
    public static class Poker
    {
        public static string UnknownBuyin => "Unknown buy-in";
    }
}
