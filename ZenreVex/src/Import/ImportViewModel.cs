/*
 * Drives the manual import screen, where the user picks a directory, some files or a side database
 * to light-import into the database, or builds statistics for hands that have none yet. Every
 * entry command first passes three gates in order: the profiles dialog, hand-history consistency
 * and players consistency. It then puts a fresh cancellation source in the static field and awaits
 * an async chain: StartLightImport, a source-specific import, then ImportLightFromHhAsync, which
 * goes on to BuildStatsAsync unless the run was cancelled. Status flags raise property changes for
 * binding and feed the commands' CanExecute checks. UpdateImportStatus recomputes them from the
 * database after each run, and ManualImportStarted and ManualImportStopped are published around
 * each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Properties;
using ZenreVex.Telemetry;

namespace ZenreVex.Import
{
    public class ImportViewModel : ObservableObject
    {
        /// <summary>
        /// Raised by StartLightImport when IsDatabaseEmpty is true at that moment. The constructor
        /// assigns a no-op delegate to each of the four events, so Invoke never needs a null check.
        /// </summary>
        public event Action FirstLightImportStarted;

        public event Action NotFirstLightImportStarted;

        /// <summary>
        /// Raised by ImportLightFromHhAsync just before it chains into BuildStatsAsync after a
        /// light import that was not cancelled.
        /// </summary>
        public event Action BuildStatsAfterLightImportStarted;

        /// <summary>
        /// Raised only by BuildStatsCommandExecute, the path that builds statistics with no light
        /// import before it.
        /// </summary>
        public event Action BuildStatsWithoutLightImportStarted;

        #region privates

        /// <summary>
        /// True only while the constructor assigns the saved ImportPeriod, so the setter does not
        /// write that value straight back to the config.
        /// </summary>
        private bool isDefaultValuesLoading;
        private bool isDatabaseEmpty;
        /// <summary>
        /// Static, so it is shared by every instance; each command run replaces it, and StopCommand
        /// cancels whichever source is current. It stays null until the first run, which is why
        /// CanExecuteStopCommand checks it.
        /// </summary>
        public static CancellationTokenSource _cancellationTokenSource;

        private ProgressViewModel buildStatsProgress;
        private ProgressViewModel lightImportProgressViewModel;
        private bool isStatsBuilt;
        private bool isImporting;
        private bool hasBuildStatistics;
        private bool isImportCompleted;
        private string lightImportProgressResult;
        private string buildStatsProgressResult;
        private string importPeriod;
        private bool stopped;
        private bool isLightImporting;
        private bool isBuildingStatistics;
        private bool allowStopCommand;

        #endregion

        #region PublicVariables

        public ProgressViewModel BuildStatsProgress
        {
            get => buildStatsProgress;
            set
            {
                buildStatsProgress = value;
                RaisePropertyChanged("BuildStatsProgress");
            }
        }

        public ProgressViewModel LightImportProgress
        {
            get { return lightImportProgressViewModel; }
            set
            {
                lightImportProgressViewModel = value;
                RaisePropertyChanged("LightImportProgress");
            }
        }

        public bool IsStatsBuilt
        {
            get => isStatsBuilt;
            set
            {
                isStatsBuilt = value;
                RaisePropertyChanged("IsStatsBuilt");
            }
        }

        public bool IsDatabaseEmpty
        {
            get => isDatabaseEmpty;
            set
            {
                // Reacts only to a real change, so the handler is never subscribed twice in a row.
                if (isDatabaseEmpty != value)
                {
                    isDatabaseEmpty = value;
                    if (value)
                    {
                        // While the database is empty, the first auto-imported hand flips this
                        // back to false, and that unsubscribes the handler again.
                        Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(HandAutoImported);
                    }
                    else
                    {
                        Workflow.EventAggregator.GetEvent<HandAutoImported>().Unsubscribe(HandAutoImported);
                    }
                    RaisePropertyChanged("IsDatabaseEmpty");
                }
            }
        }

        private void HandAutoImported(Hand obj)
        {
            IsDatabaseEmpty = false;
        }

        public bool IsImporting
        {
            get => isImporting;
            set
            {
                isImporting = value;
                RaisePropertyChanged("IsImporting");
            }
        }

        public bool HasBuiltStatistics
        {
            get => hasBuildStatistics;
            set
            {
                hasBuildStatistics = value;
                RaisePropertyChanged("HasBuiltStatistics");
            }
        }

        public bool IsImportCompleted
        {
            get { return isImportCompleted; }
            set
            {
                isImportCompleted = value;
                RaisePropertyChanged("IsImportCompleted");
            }
        }

        public string LightImportProgressResult
        {
            get { return lightImportProgressResult; }
            set
            {
                lightImportProgressResult = value;
                RaisePropertyChanged("LightImportProgressResult");
            }
        }

        public string BuildStatsProgressResult
        {
            get { return buildStatsProgressResult; }
            set
            {
                buildStatsProgressResult = value;
                RaisePropertyChanged("BuildStatsProgressResult");
            }
        }

        public bool IsStopped
        {
            get => stopped;
            set
            {
                stopped = value;
                RaisePropertyChanged("IsStopped");
            }
        }

        public bool IsLightImporting
        {
            get => isLightImporting;
            set
            {
                isLightImporting = value;
                RaisePropertyChanged("IsLightImporting");
            }
        }

        public bool IsBuildingStatistics
        {
            get => isBuildingStatistics;
            set
            {
                isBuildingStatistics = value;
                RaisePropertyChanged("IsBuildingStatistics");
            }
        }

        public bool AllowStopCommand
        {
            get => allowStopCommand;
            set
            {
                allowStopCommand = value;
                RaisePropertyChanged("AllowStopCommand");
            }
        }

        public string ImportPeriod
        {
            get { return importPeriod; }
            set
            {
                // The index of the chosen label is saved as the month count. For example, the
                // "last month" label sits at index 1 and is saved as 1, and "all time" at index 0
                // is saved as 0.
                if (value != importPeriod)
                {
                    if (!isDefaultValuesLoading)
                    {
                        ConfigImport.I.LastMonthsToImport = AvailableImportPeriods.IndexOf(value);
                        ConfigImport.I.Save();
                    }
                }
                importPeriod = value;
                RaisePropertyChanged("ImportPeriod");
            }
        }

        /// <summary>
        /// Read from config on each access. A count of 0 means all time and yields
        /// DateTime.MinValue, which BuildStatsAsync treats as "no date filter"; a count of 3 yields
        /// the current time minus three months.
        /// </summary>
        public DateTime MinDatePlayedToImport
        {
            get
            {
                if (ConfigImport.I.LastMonthsToImport == 0)
                    return DateTime.MinValue;

                return DateTime.Now.AddMonths(-ConfigImport.I.LastMonthsToImport);
            }
        }

        public List<string> AvailableImportPeriods { get; set; }

        #endregion

        #region Initializing methods

        public ImportViewModel()
        {
            // No-op handlers let the event raisers call Invoke even when nobody has subscribed.
            FirstLightImportStarted = delegate { };
            NotFirstLightImportStarted = delegate { };
            BuildStatsAfterLightImportStarted = delegate { };
            BuildStatsWithoutLightImportStarted = delegate { };

            InitCommands();

            // Index 0 is all time and index 1 is last month. Range(2, 11) adds the labels for 2
            // through 12 months at indices 2 through 12, so each index equals its month count,
            // which ImportPeriod and MinDatePlayedToImport depend on.
            AvailableImportPeriods = new List<string> { MainWindow.AllTime, MainWindow.LastMonth };
            AvailableImportPeriods.AddRange(Enumerable.Range(2, 11).Select(x => string.Format(MainWindow.LastMonths, x)));
            isDefaultValuesLoading = true;
            // The saved month count is used directly as a list index. The flag around this
            // assignment keeps the setter from saving the config again.
            ImportPeriod = AvailableImportPeriods[ConfigImport.I.LastMonthsToImport];
            isDefaultValuesLoading = false;

            AllowStopCommand = true;
            // Queries the database once at construction, which sets IsDatabaseEmpty and may
            // subscribe to HandAutoImported.
            UpdateImportStatus();
        }

        private void InitCommands()
        {
            ImportFromDirectoryCommand = new RelayCommand(ImportFromDirectoryExecute);
            ImportFromFilesCommand = new RelayCommand(ImportFromFilesExecute);
            BuildStatsCommand = new RelayCommand(BuildStatsCommandExecute, BuildStatsCanExecute);
            ClearStatsCommand = new RelayCommand(ClearStatsExecute, ClearStatsCanExecute);

            // Cancels only the current static source. CanExecuteStopCommand keeps this from
            // running before any source exists or while no import is in progress.
            StopCommand = new RelayCommand(() => { _cancellationTokenSource.Cancel(); },
                CanExecuteStopCommand);
        }

        #endregion

        #region Commands

        public ICommand ImportFromDirectoryCommand { get; set; }
        public ICommand ImportFromFilesCommand { get; set; }

        /// <summary>
        /// Unlike the other commands, a new RelayCommand is built on each read of this property.
        /// </summary>
        public ICommand ImportFromSideDatabaseCommand =>
            new RelayCommand(ImportFromSideDatabaseExecute);

        public ICommand BuildStatsCommand { get; set; }
        public ICommand ClearStatsCommand { get; set; }
        public ICommand StopCommand { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// async void because it is a command handler, so exceptions that escape it are not
        /// observed by a caller. The &amp;&amp; operators short-circuit, so a later gate's dialog
        /// appears only if the earlier gates pass.
        /// </summary>
        public async void ImportFromDirectoryExecute()
        {
            if (ImportProfilesDialogService.ShowDialogifRequired() && ProceedConfirmation() && ProceedPlayersPdiBuiltConsistency())
            {
                var dir = await Task.Factory.StartNew(delegate { return Workflow.Get<IFileDialogs>().ChooseDirectory(); });

                if (dir != null)
                {
                    var fileFound = false;

                    try
                    {
                        // Scans all subdirectories off the UI thread and stops at the first
                        // supported file. If the scan throws, the error is logged, fileFound stays
                        // false and nothing is imported.
                        fileFound = await Task.Run(() => Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Any(HhFileFormatHelper.HasSupportedHhFileFormat));
                    }
                    catch (Exception e)
                    {
                        LogSessions.Import.LogException("in ImportViewModel.ImportFromDirectoryExecute", e);
                    }

                    if (fileFound)
                    {
                        // The check above only decides whether to import at all; the file list
                        // actually imported comes from HandsFromFilesProvider.GetHhFiles inside
                        // ImportLightFromDirAsync.
                        await ImportLightFromDirAsync(dir, (_cancellationTokenSource = new CancellationTokenSource()).Token, MinDatePlayedToImport);
                    }
                }
            }
        }

        public async void ImportFromFilesExecute()
        {
            if (ImportProfilesDialogService.ShowDialogifRequired() && ProceedConfirmation() && ProceedPlayersPdiBuiltConsistency())
            {
                var selectedFilenames = await Task.Factory.StartNew(delegate
                {
                    return Workflow.Get<IFileDialogs>().ChooseFiles();
                });

                // If the dialog result is null or not an IList, list is null, and
                // ImportLightFromFilesAsync then only logs a warning.
                var list = selectedFilenames as IList<string>;

                await ImportLightFromFilesAsync(list,
                    (_cancellationTokenSource = new CancellationTokenSource()).Token, MinDatePlayedToImport);
            }
        }

        public async void ImportFromSideDatabaseExecute()
        {
            if (ImportProfilesDialogService.ShowDialogifRequired() && ProceedConfirmation() &&
                ProceedPlayersPdiBuiltConsistency())
            {
                // Starts from the saved side-server connection, or from a new empty
                // ServerConnection if none has been saved.
                var result =
                    Workflow.Get<IDatabaseDialogService>().ShowDialog(ConfigAutoImport.I.SideServerConnection ?? new ServerConnection(), DatabaseTypesHelper.AllDatabaseTypes,
                        null, false, loadAllMetadata:false, new DatabaseFilterImport());

                // Import starts only when the dialog returns both a connection and a database name
                // that is not blank.
                if (result != null && result.ServerConnection != null && !string.IsNullOrWhiteSpace(result.DatabaseName))
                {
                    await ImportLightFromSideDbAsync(result.ServerConnection, result.DatabaseName,
                        MinDatePlayedToImport,
                        (_cancellationTokenSource = new CancellationTokenSource()).Token);
                }
            }
        }

        public async void BuildStatsCommandExecute()
        {
            if (ImportProfilesDialogService.ShowDialogifRequired() && ProceedConfirmation() && ProceedPlayersPdiBuiltConsistency())
            {
                BuildStatsWithoutLightImportStarted.Invoke();
                await BuildStatsAsync((_cancellationTokenSource = new CancellationTokenSource()).Token, MinDatePlayedToImport);
            }
        }

        /// <summary>
        /// Counts the hands first so progress can be shown, then builds their statistics on a
        /// worker task. The observer is disposed in the finally block even if either step throws.
        /// The same token also comes in from a light import, so a stop during the build cancels it
        /// too.
        /// </summary>
        public async Task BuildStatsAsync(CancellationToken cancellationToken, DateTime minDatePlayed)
        {
            Workflow.EventAggregator.GetEvent<ManualImportStarted>().Publish(null);

            BeginImporting();

            IsBuildingStatistics = true;

            var unbuiltHandsProvider = Workflow.Get<IUnbuiltHandsProvider>();

            BuildStatsWorkerObserver observer = new BuildStatsWorkerObserver();

            try
            {
                BuildStatsProgress = new ProgressViewModel(observer);

                observer.OnPreviewStarted();
                observer.PerformingProgresslessOperation = true;

                if (minDatePlayed == DateTime.MinValue)
                {
                    observer.HandsCountToImport = await Task.Factory
                        .StartNew(delegate { return unbuiltHandsProvider.GetUnbuiltHandsCount(); });
                }
                else
                {
                    observer.CurrentOperationDescription = MainWindow.CountingHandsUpToDate;
                    // Stop is disabled only while counting up to a date; the flag is restored
                    // after the count completes.
                    AllowStopCommand = false;

                    observer.HandsCountToImport = await Task.Factory
                        .StartNew(delegate { return unbuiltHandsProvider.GetUnbuiltHandsCount(minDatePlayed); });

                    AllowStopCommand = true;
                }

                // Shows the build description, then switches to an indeterminate "preparing
                // database" state that stays until the first hand is handled.
                observer.PerformingProgresslessOperation = false;
                observer.CurrentOperationDescription = MainWindow.BuildStatsOperationDescription;
                observer.PerformingProgresslessOperation = true;
                observer.CurrentOperationDescription = MainWindow.PreparingDatabase;

                // Fires on the first processed hand and switches the display back to real progress
                // with the build description.
                observer.FirstItemHandled += delegate
                {
                    observer.PerformingProgresslessOperation = false;
                    observer.CurrentOperationDescription = MainWindow.BuildStatsOperationDescription;
                };

                await Task.Factory.StartNew(delegate
                {
                    if (minDatePlayed == DateTime.MinValue)
                    {
                        ImportHelper.BuildStats(unbuiltHandsProvider.GetUnbuiltHands(), cancellationToken,
                            observer);
                    }
                    else
                    {
                        ImportHelper.BuildStats(unbuiltHandsProvider.GetUnbuiltHands(minDatePlayed), cancellationToken,
                            observer);
                    }
                });

                // Exactly one of IsStopped and IsImportCompleted is set, depending on whether
                // cancellation was requested during the build.
                if (cancellationToken.IsCancellationRequested)
                {
                    IsStopped = true;
                }
                else
                {
                    IsImportCompleted = true;
                }

                // One summary line: a label, the processed hand count, the rounded speed and the
                // elapsed time as hh:mm:ss.
                BuildStatsProgressResult =
                    $"{MainWindow.BuildStats}: {observer.HandsProcessedCount} {MainWindow.Hands}," +
                    $" {observer.Speed.Rounded()} {MainWindow.HandsPerSecond}," +
                        $" {observer.ElapsedTime.ToString(@"hh\:mm\:ss")}";

                IsBuildingStatistics = false;
                IsImporting = false;

                // Refreshes flags from the database, then asks WPF to re-evaluate every command's
                // CanExecute, since those read the flags.
                UpdateImportStatus();
                CommandManager.InvalidateRequerySuggested();

                // Published on a background task that is not awaited, so listeners do not hold up
                // this method.
                Task.Factory.StartNew(() => Workflow.EventAggregator.GetEvent<ManualImportStopped>().Publish(null));
            }
            finally
            {
                if (observer != null)
                    ((IDisposable) observer).Dispose();
            }
        }

        private bool ClearStatsCanExecute()
        {
            // Clearing needs an idle view model, some built statistics and a database that is not
            // empty.
            return !IsImporting && HasBuiltStatistics && IsDatabaseEmpty == false;
        }

        private bool BuildStatsCanExecute()
        {
            // Building needs an idle view model, a database that is not empty and at least one
            // unbuilt hand.
            return !IsImporting && !IsDatabaseEmpty && !IsStatsBuilt;
        }

        /// <summary>
        /// IsStatsBuilt is true only when the database has hands and none are unbuilt. Setting
        /// IsDatabaseEmpty here can also subscribe or unsubscribe the auto-import handler.
        /// </summary>
        private void UpdateImportStatus()
        {
            var unbuiltHandsProvider = Workflow.Get<IUnbuiltHandsProvider>();

            IsDatabaseEmpty = DatabaseService.IsDatabaseEmpty();

            IsStatsBuilt =
                IsDatabaseEmpty == false &&
                unbuiltHandsProvider.HasUnbuiltHands() == false;
            HasBuiltStatistics = unbuiltHandsProvider.HasBuiltHands();

            // Can only clear IsImportCompleted, never set it. For example, if hands were
            // auto-imported after a finished build, unbuilt hands exist, IsStatsBuilt is false,
            // and the completed flag drops.
            if (IsImportCompleted)
            {
                IsImportCompleted = IsStatsBuilt;
            }
        }

        private void ClearStatsExecute()
        {
            // Both No and Cancel leave the statistics untouched.
            if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(MainWindow.AreYouSureClearStats) !=
                MessageBoxResult.Yes)
                return;
            
            UnbuiltHandsProvider.ClearAllStatistics();

            UpdateImportStatus();
        }

        #endregion

        #region Other generic functions

        /// <summary>
        /// Proceeds silently once consistency is known. An empty database is marked consistent;
        /// otherwise the user must answer Yes to a warning.
        /// </summary>
        private bool ProceedConfirmation()
        {
            if (DatabaseService.IsHandHistoryConstistent)
                return true;

            if (DatabaseService.IsDatabaseEmpty())
            {
                DatabaseService.IsHandHistoryConstistent = true;
                return true;
            }

            return Workflow.Get<IMessageDialogService>()
                       .ShowYesNoCancelDialog(MainWindow.LighImportConsistencyWarning) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// When the flag is not set and built hands exist, continuing requires the user to agree to
        /// clear all statistics, and declining cancels the command. With no built hands, the flag
        /// is set so later calls skip this check.
        /// </summary>
        private bool ProceedPlayersPdiBuiltConsistency()
        {
            if (DatabaseService.IsPlayersPdiConsistent)
                return true;

            var unbuiltHandsProvider = new UnbuiltHandsProvider();

            if (unbuiltHandsProvider.HasBuiltHands())
            {
                if (Workflow.Get<IMessageDialogService>()
                        .ShowYesNoCancelDialog(MainWindow.BuildStatsConsistencyError, true) ==
                    MessageBoxResult.Yes)
                {
                    UnbuiltHandsProvider.ClearAllStatistics();
                    return true;
                }

                return false;
            }

            DatabaseService.IsPlayersPdiConsistent = true;
            return true;
        }

        private async Task ImportLightFromDirAsync(string directory, CancellationToken cancellationToken, DateTime minDatePlayed)
        {
            // The directory is saved to config before the import starts.
            ConfigImport.I.LastImportDirectory = directory;
            ConfigImport.I.Save();

            await ImportLightFromFilesAsync(HandsFromFilesProvider.GetHhFiles(directory), cancellationToken, minDatePlayed);
        }

        /// <summary>
        /// Picks which start event to raise by IsDatabaseEmpty, before any import changes the
        /// database. The progress view gets a new ProgressViewModel for the new observer.
        /// </summary>
        private async Task StartLightImport(LightImportObserver lightImportObserver)
        {
            if (IsDatabaseEmpty)
            {
                FirstLightImportStarted.Invoke();
            }
            else
            {
                NotFirstLightImportStarted.Invoke();
            }

            Workflow.EventAggregator.GetEvent<ManualImportStarted>().Publish(null);
            IsLightImporting = true;

            BeginImporting();

            LightImportProgress = new ProgressViewModel(lightImportObserver);

            lightImportObserver.OnPreviewStarted();
            lightImportObserver.PerformingProgresslessOperation = true;
            lightImportObserver.CurrentOperationDescription = MainWindow.LoadingPlayersBaseStats;
            lightImportObserver.OnOperationChanged();

            // This waits off the calling thread until the players' base stats have loaded, and the
            // import waits for it. The progress text set just above stays visible during the wait.
            await Task.Run(Workflow.Get<PlayersBaseStatsRepository>().WaitLoadingPlayers);

            lightImportObserver.CurrentOperationDescription = MainWindow.LoadingHandHistoriesIntoDb;
            lightImportObserver.OnOperationChanged();
            lightImportObserver.OnStarted();
        }

        private async Task ImportLightFromSideDbAsync(ServerConnection sc, string databaseName,
            DateTime minDatePlayed, CancellationToken cancellationToken)
        {
            // Each run gets a new observer, so progress from an earlier run is not carried over.
            var lightImportObserver = new LightImportObserver();
            await StartLightImport(lightImportObserver);

            // The side-tracker service is created on a worker task. The tracker it reports goes
            // into the telemetry event below.
            var iSideTrackerDbService =
                await Task.Factory.StartNew(delegate
                {
                    return SideTrackersHelper.GetSideTrackerService(sc, databaseName);
                });

            Telemetric.Main.TrackEvent(TeleEvents.ImportFromSideDatabaseStarted,
                new Dictionary<string, string>
                {
                    {
                        TeleProperties.SideTrackerDatabase,
                        SideTrackersHelper.GetSideTracker(iSideTrackerDbService)
                    },
                });

            // The result of ImportLightFromHh is not used; ImportLightFromHhAsync then reads
            // progress and elapsed time from the observer.
            await Task.Factory
                .StartNew(delegate
                    {
                        return ImportHelper.ImportLightFromHh(
                            iSideTrackerDbService.GetAllHands(minDatePlayed), cancellationToken,
                            lightImportObserver, minDatePlayed);
                    }
                );

            await ImportLightFromHhAsync(lightImportObserver, cancellationToken, minDatePlayed);
        }

        private async Task ImportLightFromFilesAsync(IEnumerable<string> files, CancellationToken cancellationToken, DateTime minDatePlayed)
        {
            // A null list only logs a warning: no events are raised and no import flags are set.
            if (files == null)
            {
                LogSessions.Import.LogErrorUnqiue("files == null in ImportLightFromFilesAsync", null, Level.Warning);
            }
            else
            {
                var lightImportObserver = new LightImportObserver();
                await StartLightImport(lightImportObserver);

                // Count() enumerates the file list once for the total, and ImportLightFromFiles
                // enumerates it again. The count lets progress show a fraction, so the
                // indeterminate mode is switched off.
                lightImportObserver.FilesToImportCount = files.Count();
                lightImportObserver.PerformingProgresslessOperation = false;

                await Task.Factory
                    .StartNew(delegate
                    {
                        return
                            ImportHelper.ImportLightFromFiles(files, cancellationToken,
                                lightImportObserver, minDatePlayed);
                    });

                await ImportLightFromHhAsync(lightImportObserver, cancellationToken, minDatePlayed);
            }
        }

        private async Task ImportLightFromHhAsync(LightImportObserver lightImportObserver,
            CancellationToken cancellationToken, DateTime minDatePlayed)
        {
            // The light-import summary is written here whether or not the run was cancelled.
            LightImportProgressResult = $"{MainWindow.LoadingHandHistories}" +
                                        $": {lightImportObserver.ProgressDetails}, " +
                                        $"{lightImportObserver.ElapsedTime.ToString(@"hh\:mm\:ss")}";

            IsLightImporting = false;
            // If not cancelled, the stats build continues with the same token and date. If
            // cancelled, the build result is cleared, the run is marked stopped, and this path
            // does the same status refresh and stop event that BuildStatsAsync would otherwise do.
            if (cancellationToken.IsCancellationRequested == false)
            {
                BuildStatsAfterLightImportStarted.Invoke();
                await BuildStatsAsync(cancellationToken, minDatePlayed);
            }
            else
            {
                BuildStatsProgressResult = null;
                IsStopped = true;
                IsImporting = false;

                UpdateImportStatus();
                CommandManager.InvalidateRequerySuggested();

                Task.Factory.StartNew(() => Workflow.EventAggregator.GetEvent<ManualImportStopped>().Publish(null));
            }
        }

        /// <summary>
        /// Resets the outcome flags at the start of each run so an earlier Stopped or Completed
        /// state does not show.
        /// </summary>
        private void BeginImporting()
        {
            IsImporting = true;
            IsStopped = false;
            IsImportCompleted = false;
        }

        #endregion

        #region Other private methods

        /// <summary>
        /// Stop is available only while an import runs, a source exists, and stop is not disabled,
        /// as it is while BuildStatsAsync counts hands up to a date.
        /// </summary>
        private bool CanExecuteStopCommand()
        {
            return _cancellationTokenSource != null && IsImporting && AllowStopCommand;
        }

        #endregion
    }
}
