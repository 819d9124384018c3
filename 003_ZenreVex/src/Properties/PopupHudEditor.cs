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
        public static string CheckAll => "Check all";
        public static string UncheckAll => "Uncheck all";
        public static string VillainPosition => "Villain position";
        public static string CloneByParameters => "Clone for other positions and stacks";
        public static string EffStackOnFirstAction => "Effective stack on first action";
        public static string InBB => "BB";
        public static string InM => "M";
        public static string AmongVpipedPlayers => "Among players who put money in the pot";
        public static string ApplyDisplayConditions => "Apply as display conditions";
        public static string CloneByCustomFilter => "Clone by a filter template";
        public static string CreateFilterTemplate => "Create filter template";
        public static string RemoveFilterTemplate => "Remove filter template";
        public static string Prefix => "Prefix";
        public static string Suffix => "Suffix";
        public static string ReplaceSubstring => "Replace in the name";
        public static string ReplaceWith => "with";
        public static string TabsVertical => "Tabs on the left";
        public static string TabsBottom => "Tabs at the bottom";
        public static string SmallerTabs => "Smaller tabs";
        public static string Background => "Background";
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
