namespace ZenreVex.Properties
{
    /// <summary>
    /// Common texts shown to the user.
    /// </summary>
    public static class Common
    {
        public static string AtLeastOne => "at least one";
        public static string AreYouSure => "Are you sure?";
        public static string All => "all";
        public static string Not => "Not";
        public static string Initial => "Initial";
        public static string Dynamic => "Dynamic";
        public static string Vpip => "VPIP";
        public static string Pfr => "PFR";
        public static string VpipPfrDifference => "VPIP-PFR";
        public static string Limp => "Limp";
        public static string Hands => "Hands";
    }
}
