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
        /// <summary>
        /// InBB and InM are the two units an effective stack can be shown in.
        /// </summary>
        public static string InBB => "BB";
        public static string InM => "M";
        /// <summary>
        /// Same meaning as the "who put money in the pot" texts in FilterEditor.
        /// </summary>
        public static string AmongVpipedPlayers => "Among players who put money in the pot";
        public static string ApplyDisplayConditions => "Apply as display conditions";
        public static string CloneByCustomFilter => "Clone by a filter template";
        public static string CreateFilterTemplate => "Create filter template";
        public static string RemoveFilterTemplate => "Remove filter template";
        public static string Prefix => "Prefix";
        public static string Suffix => "Suffix";
        public static string ReplaceSubstring => "Replace in the name";
        /// <summary>
        /// Completes ReplaceSubstring: "Replace in the name" text "with" text.
        /// </summary>
        public static string ReplaceWith => "with";
        public static string TabsVertical => "Tabs on the left";
        public static string TabsBottom => "Tabs at the bottom";
        public static string SmallerTabs => "Smaller tabs";
        public static string Background => "Background";
        public static string ShowWhenPlayerHits => "Show when the player hits";
        public static string DontShowWhenPlayerHits => "Don't show when the player hits";
        /// <summary>
        /// Ends with a colon because the list of filters follows it.
        /// </summary>
        public static string OfTheFollowingFilters => "of the following filters:";
        public static string ShowOn => "Show on";
        /// <summary>
        /// Same text as Poker.InitialTrnyStacksizeInBb. Changing one leaves the other.
        /// </summary>
        public static string InitialStacksize => "Starting stack, BB";
        /// <summary>
        /// Shown when the mass-clone naming rules are empty. Any one of the three rules is enough,
        /// but a replacement needs its text as well.
        /// </summary>
        public static string WrongNamingRules => "Set a prefix, a suffix, or a text to replace and its replacement";
        public static string SelectFilterTemplate => "Select a filter template";
        public static string EditorTitle => "HUD and popup editor";
        public static string AddTab => "Add tab";
        public static string RemoveTab => "Remove tab";
        public static string MassClonePage => "Mass-clone the tab";
        public static string AddTable => "Add table";
        public static string AddColumnLeft => "Add column left";
        public static string AddColumnRight => "Add column right";
        /// <summary>
        /// Singular and plural pairs, chosen by how many columns or rows are selected.
        /// </summary>
        public static string DeleteColumn => "Delete column";
        public static string DeleteColumns => "Delete columns";
        public static string AddRowAbove => "Add row above";
        public static string AddRowBelow => "Add row below";
        public static string DeleteRow => "Delete row";
        public static string DeleteRows => "Delete rows";
        public static string MergeCells => "Merge cells";
        public static string UnmergeCells => "Unmerge cells";
        public static string Copy => "Copy";
        public static string Cut => "Cut";
        public static string Paste => "Paste";
        public static string Clear => "Clear";
        public static string CopyStyle => "Copy style";
        public static string PasteStyle => "Paste style";
        /// <summary>
        /// Insert uses an existing filter, stat or badge. Create makes a new one.
        /// </summary>
        public static string InsertFilter => "Insert filter";
        public static string CreateFilter => "Create filter";
        public static string InsertExpressionStat => "Insert expression stat";
        public static string CreateExpressionStat => "Create expression stat";
        public static string InsertBadge => "Insert badge";
        public static string CreateBadge => "Create badge";
        public static string Edit => "Edit";
        public static string MassClone => "Mass-clone";
        public static string EntityName => "Name";
        public static string Formula => "Formula";
        /// <summary>
        /// Label of the button that checks the formula above.
        /// </summary>
        public static string Verify => "Verify";
    }
}
