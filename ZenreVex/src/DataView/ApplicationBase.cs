namespace ZenreVex.DataView
{
    public static class ApplicationBase
    {
        /// <summary>
        /// The application shows help on what is clicked instead of acting on it.
        /// </summary>
        public static bool IsInHelpMode;
    }
}
