namespace HudBase.GlobalFilter
{
    public static class GlobalFilterApi
    {
        /// <summary>
        /// The user has hidden the interface over the tables: no popups open meanwhile.
        /// </summary>
        public static bool IsInterfaceHidden { get; set; }
    }
}
