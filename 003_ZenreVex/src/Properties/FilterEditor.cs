namespace ZenreVex.Properties
{
    /// <summary>
    /// Filter editor texts shown to the user.
    /// </summary>
    public static class FilterEditor
    {
        public static string PlayerBets => "Player bets";
        public static string PlayerCalls => "Player calls";
        public static string PlayerRaises => "Player raises";
        public static string PlayerFolds => "Player folds";
        public static string PlayerChecks => "Player checks";
        public static string VillainBets => "Villain bets";
        public static string VillainCalls => "Villain calls";
        public static string VillainChecks => "Villain checks";
        public static string VillainFolds => "Villain folds";
        public static string VillainRaises => "Villain raises";
    }
}
