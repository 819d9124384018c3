namespace ZenreVex.Properties
{
    /// <summary>
    /// Texts of the HUD and popup editor shown to the user.
    /// </summary>
    public static class PopupHudEditor
    {
        public static string PlayerPosition => "Player position";
        public static string HerosPosition => "Hero's position";
        public static string DoNotShow => "Do not show";
        public static string ShowWhenPlayerHits => "Show when the player hits";
        public static string DontShowWhenPlayerHits => "Don't show when the player hits";
        public static string OfTheFollowingFilters => "of the following filters:";
        public static string ShowOn => "Show on";
        public static string InitialStacksize => "Starting stack, BB";
        public static string WrongNamingRules => "Set a prefix, a suffix, or a text to replace and its replacement";
        public static string SelectFilterTemplate => "Select a filter template";
        public static string EditorTitle => "HUD and popup editor";
    }
}
