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
        /// <summary>
        /// Label of the option that makes the streets an OR: one matching street is enough.
        /// </summary>
        public static string StreetsOr => "A hand matches when any street matches";
        public static string Description => "Description";
        public static string BetAmount => "Bet size";
        /// <summary>
        /// ToPot, ToPrevAction, ToInitialPot and ToEffStack are lower-case fragments. They follow a
        /// measure such as bet size.
        /// </summary>
        public static string ToPot => "to pot";
        public static string ToPrevAction => "to previous action";
        public static string EffectiveStack => "Effective stack";
        /// <summary>
        /// All-in only and Not all-in are opposite choices, so keep their wording in step.
        /// </summary>
        public static string AllIn => "All-in only";
        public static string NotAllIn => "Not all-in";
        public static string Actions => "Actions";
        public static string Undo => "Undo";
        public static string Redo => "Redo";
        public static string ActionDetails => "Action details";
        public static string HandStrength => "Hand strength";
        public static string PreflopRange => "Preflop range";
        public static string Groups => "Groups";
        public static string ActionType => "Action";
        public static string HerosAction => "Hero acts";
        public static string Positions => "Positions";
        /// <summary>
        /// IsHero and IsNotHero are a matched pair, as are IsReg and IsFish. Edit each pair
        /// together.
        /// </summary>
        public static string IsHero => "The player is hero";
        public static string IsNotHero => "The player is not hero";
        public static string IsHeroInHand => "Hero is still in the hand";
        public static string IsReg => "The villain is a regular";
        public static string IsFish => "The villain is a fish";
        /// <summary>
        /// Read as one condition: the villain is a fish, or at least one regular is left in the
        /// hand.
        /// </summary>
        public static string IsFishOrAtLeastOneRegLeft => "A fish, or at least one regular left";
        public static string ToInitialPot => "to the pot at the start of the street";
        public static string ToEffStack => "to the effective stack";
        public static string Stacksize => "Stack size";
        /// <summary>
        /// Stack, effective-stack and pot texts share the same measures. "Start of the street"
        /// always means the pot before the street's first action.
        /// </summary>
        public static string StacksizeToInitialPot => "Stack to the pot at the start of the street";
        public static string EffStackToPot => "Effective stack to pot";
        public static string EffStackToPrevAction => "Effective stack to previous action";
        public static string EffStackToInitialPot => "Effective stack to the pot at the start of the street";
        public static string PotBeforeAction => "Pot before the action";
        public static string Player => "Player";
        public static string HandOptions => "Hand options";
        /// <summary>
        /// First and Last texts each name a single action on the current street, not the whole
        /// hand.
        /// </summary>
        public static string FirstNonFoldAction => "First non-fold action on the street";
        public static string LastNonFoldAction => "Last non-fold action on the street";
        public static string FirstPlayersAction => "The player's first action on the street";
        public static string LastPlayersAction => "The player's last action on the street";
        public static string FirstRaise => "First raise on the street";
        public static string InPositionToEveryone => "In position to everyone";
        public static string OutOfPositionToEveryone => "Out of position to everyone";
        public static string InPositionToVpiped => "In position to everyone who put money in the pot";
        public static string OutOfPositionToVpiped => "Out of position to everyone who put money in the pot";
        public static string StatRanges => "Stat ranges";
        public static string StatRangesToLeftVillains => "Apply to the villains on the left";
        public static string MinOpportunities => "Min. opportunities";
        /// <summary>
        /// Label of a hand strength cell, shown next to the hand strength choice.
        /// </summary>
        public static string HandStrengthCell => "Cell";
        /// <summary>
        /// And and Or join groups of conditions. Ungroup splits a group back up.
        /// </summary>
        public static string And => "And";
        public static string Or => "Or";
        public static string Ungroup => "Ungroup";
    }
}
