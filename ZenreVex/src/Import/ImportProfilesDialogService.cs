namespace ZenreVex.Import
{
    /// <summary>
    /// Asks, before an import, which profiles' statistics to build when that has to be chosen.
    /// </summary>
    public static class ImportProfilesDialogService
    {
        /// <summary>
        /// False when the user cancels. The build covers every loaded filter
        /// (PreparedFiltersRepository), so no profile has to be chosen and the import proceeds.
        /// </summary>
        public static bool ShowDialogifRequired()
        {
            return true;
        }
    }
}
