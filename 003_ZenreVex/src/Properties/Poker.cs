namespace ZenreVex.Properties
{
    /// <summary>
    /// Poker texts shown to the user.
    /// </summary>
    public static class Poker
    {
        public static string UnknownBuyin => "Unknown buy-in";
        public static string Board => "Board";
        public static string Opportunities => "Opportunities";
        public static string Rooms => "Rooms";
        public static string Positions => "Positions";
        public static string PositionsFullRing => "Positions (full ring)";
        public static string NumberOfTables => "Number of tables";
        public static string Results => "Results";
        public static string NumberOfFishes => "Number of fish";
        public static string Stacksizes => "Stack sizes";
        public static string Graphs => "Graphs";
        public static string BigBlindSize => "Big blind size";
        public static string BuyIns => "Buy-ins";
        public static string LastTournaments => "Last tournaments";
        public static string Position => "Position";
        public static string Room => "Room";
        public static string GameType => "Game type";
        public static string Stacksize => "Stack size";
        public static string BuyIn => "Buy-in";
        public static string TournamentType => "Tournament type";
        public static string Player => "Player";
        public static string Date => "Date";
        public static string NetWon => "Net won";
        public static string EvNetWon => "EV net won";
    }
}
