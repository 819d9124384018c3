namespace ZenreVex.Properties
{
    /// <summary>
    /// Common texts shown to the user.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// AtLeastOne and All are lower case so they can sit inside a sentence.
        /// </summary>
        public static string AtLeastOne => "at least one";
        public static string AreYouSure => "Are you sure?";
        public static string All => "all";
        public static string Ok => "OK";
        public static string Cancel => "Cancel";
        public static string Not => "Not";
        public static string Initial => "Initial";
        public static string Dynamic => "Dynamic";
        public static string Reports => "Reports";
        /// <summary>
        /// AllTime and LastMonth repeat texts in MainWindow. Changing one here leaves the other as
        /// it is.
        /// </summary>
        public static string AllTime => "All time";
        public static string SixMonths => "6 months";
        public static string ThreeMonths => "3 months";
        public static string LastMonth => "Last month";
        public static string Active => "Active";
        /// <summary>
        /// Single letters put after a number of hours or minutes.
        /// </summary>
        public static string HoursAbbreviation => "h";
        public static string MinutesAbbreviation => "m";
        public static string EditAliases => "Edit aliases";
        public static string Today => "Today";
        public static string ThisWeek => "This week";
        public static string ThisMonth => "This month";
        public static string ThisYear => "This year";
        public static string Apply => "Apply";
        public static string Reset => "Reset";
        public static string Loading => "Loading...";
        public static string BigPots => "Big pots";
        /// <summary>
        /// Win rate in big blinds per 100 hands. EvWinRate is the same measure on expected value.
        /// </summary>
        public static string WinRate => "BB/100";
        public static string EvWinRate => "EV BB/100";
        public static string Vpip => "VPIP";
        public static string Pfr => "PFR";
        public static string VpipPfrDifference => "VPIP-PFR";
        public static string Limp => "Limp";
        public static string Hands => "Hands";
        /// <summary>
        /// Shown while closing. The wording promises the program closes by itself once saving ends.
        /// </summary>
        public static string SavingStatisticsBeforeClosing => "Saving the statistics built since the last auto-import. The program closes when it is done...";
    }
}
