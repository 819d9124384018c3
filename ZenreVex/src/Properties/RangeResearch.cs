namespace ZenreVex.Properties
{
    /// <summary>
    /// Range research texts shown to the user.
    /// </summary>
    public static class RangeResearch
    {
        public static string PlayersFound => "players found";
        /// <summary>
        /// Shown when the database holds no built hands, so research has nothing to search.
        /// </summary>
        public static string EmptyDatabaseMsg => "There are no built hands in the database: import hands first";
        public static string VerifyExpressoinMsg => "The expression can't be verified: it should give true or false";
        public static string FindingPlayers => "Finding players";
        public static string SavingReport => "Saving the report";
    }
}
