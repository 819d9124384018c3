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
        public static string StreetsOr => "A hand matches when any street matches";
        public static string Description => "Description";
        public static string BetAmount => "Bet size";
        public static string ToPot => "to pot";
        public static string ToPrevAction => "to previous action";
        public static string EffectiveStack => "Effective stack";
        public static string AllIn => "All-in only";
        public static string NotAllIn => "Not all-in";
        public static string Actions => "Actions";
        public static string Undo => "Undo";
        public static string Redo => "Redo";
    }
}
