namespace ZenreVex.Properties
{
    /// <summary>
    /// Texts of the main window, the import and the statistics build shown to the user.
    /// </summary>
    public static class MainWindow
    {
        public static string AreYouSureClearStats => "Are you sure you want to clear all built statistics?";
        public static string AreYouSureYouWantCloseApp => "Are you sure you want to close the application?";
        public static string BuildStats => "Build stats";
        /// <summary>
        /// A yes/no question, so the dialog must offer yes and no. Yes clears the statistics before
        /// the import.
        /// </summary>
        public static string BuildStatsConsistencyError => "The built statistics are out of step with the players' data and have to be cleared before importing. Clear them now?";
        public static string BuildStatsOperationDescription => "Building statistics...";
        public static string CountingHandsUpToDate => "Counting hands of the chosen period...";
        public static string DownloadingRequiredUpdate => "Downloading a required update...";
        /// <summary>
        /// Duplicates, Files, Hands and HandsPerSecond are lower-case units. They follow a count in
        /// progress text.
        /// </summary>
        public static string Duplicates => "duplicates";
        public static string Files => "files";
        public static string Hands => "hands";
        public static string HandsPerSecond => "hands/s";
        /// <summary>
        /// A yes/no question. Yes goes on with the import.
        /// </summary>
        public static string LighImportConsistencyWarning => "The hand histories in the database may be inconsistent. Import anyway?";
        public static string LoadingHandHistories => "Loading hand histories";
        public static string LoadingHandHistoriesIntoDb => "Loading hand histories into the database...";
        public static string LoadingPlayersBaseStats => "Loading players' base stats...";
        public static string PreparingDatabase => "Preparing the database...";
        public static string Stopping => "Stopping...";
        public static string YouCantCangePlayerDuringImport => "You can't change the player during an import.";
        public static string Import => "Import";
        public static string ImportFromDirectory => "Import from a folder...";
        public static string ImportFromFiles => "Import from files...";
        public static string ImportFromSideDatabase => "Import from another tracker's database...";
        public static string ClearStats => "Clear stats";
        public static string Stop => "Stop";
        public static string ImportCompleted => "Import completed.";
        public static string ImportStopped => "Import stopped.";
        /// <summary>
        /// AllTime and LastMonth duplicate texts in Common. Changing one leaves the other as it is.
        /// </summary>
        public static string AllTime => "All time";
        public static string LastMonth => "Last month";
        /// <summary>
        /// A format string: string.Format puts the month count in {0}, so 6 gives "Last 6 months".
        /// </summary>
        public static string LastMonths => "Last {0} months";
        public static string MenuReports => "Reports";
        public static string MenuPlayersList => "Players";
        public static string MenuFilterEditor => "Filter editor";
        public static string MenuHudEditor => "HUD editor";
        public static string MenuPopupEditor => "Popup editor";
        public static string MenuRangeResearch => "Range research";
        public static string MenuSettings => "Settings";
        public static string MenuReplayer => "Replayer";
        public static string ConnectingToLicenseServer => "Connecting to the licence server...";
        /// <summary>
        /// Shown before the program closes, so it must not ask a question.
        /// </summary>
        public static string CriticalError => "A critical error occurred. The program will close.";
    }
}
