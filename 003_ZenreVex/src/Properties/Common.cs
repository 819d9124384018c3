namespace ZenreVex.Properties
{
    /// <summary>
    /// Common texts shown to the user.
    /// </summary>
    public static class Common
    {
        public static string AtLeastOne => "at least one";
        public static string All => "all";
        public static string Ok => "OK";
        public static string Cancel => "Cancel";
        public static string Not => "Not";
        public static string Initial => "Initial";
        public static string Dynamic => "Dynamic";
    }
}
