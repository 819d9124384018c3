/*
 * Holds two lists of report view models, one for cash games and one for tournaments, and tracks
 * which single report is on screen. Choosing a player or alias saves the choice to ConfigReports
 * and loads a PlayersStatisticsData for those players. That data goes to every report, and each
 * report is marked not updated. Only the shown report is then updated; the others update when
 * SelectedReport moves to them. Switching lists routes SelectedReport through that list's
 * remembered selection, so an unfinished outgoing report is cancelled. An imported hand that
 * includes a selected player sets IsRefreshRequired, which enables RefreshCommand.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using ZenreVex.Model;
using ZenreVex.Import;

namespace ZenreVex.DataView
{
    public class ReportsWindowViewModel : ObservableObject, IPlayerDialogObserver
    {
        private readonly TournamentInfoRepository _tournamentInfoRepository;
        private readonly PlayersRepository _playersRepository;
        private PlayerDialogViewModel _playerDialog;

        private bool _isRefreshRequired;

        private ObservableCollection<ReportViewModel> _cashReports;
        private ReportViewModel _selectedCashReport;

        private ReportViewModel _selectedTournamentReport;
        private ObservableCollection<ReportViewModel> _tournamentReports;

        private bool _isCashReportsSelected;

        private ReportViewModel _selectedReport;

        private bool _isLoading;
        private PlayerReportData _playerReportData;

        /// <summary>
        /// Builds the cash and tournament report lists, restores the list shown and the player or
        /// alias picked last, and marks the reports stale as hands of the player are imported.
        /// </summary>
        public ReportsWindowViewModel()
        {
            _tournamentInfoRepository = Workflow.Get<TournamentInfoRepository>();
            _playersRepository = Workflow.Get<PlayersRepository>();
            PlayerDialog = new PlayerDialogViewModel(this);
            var types = (ReportTypes[])System.Enum.GetValues(typeof(ReportTypes));
            // Create can return null for a type that has no cash or tournament form, so nulls are
            // filtered out and each list keeps only the supported types, in enum order.
            CashReports = types.Select(x => (ReportViewModel)WinningsReportViewModel.Create(x, false)).Where(x => x != null).ToObservableCollection();
            TournamentReports = types.Select(x => (ReportViewModel)WinningsReportViewModel.Create(x, true)).Where(x => x != null).ToObservableCollection();
            // Backing fields are set directly so the setters do not touch SelectedReport before
            // _isCashReportsSelected is read; the one assignment two lines down goes through
            // ResetReports.
            _selectedCashReport = CashReports.FirstOrDefault();
            _selectedTournamentReport = TournamentReports.FirstOrDefault();
            _isCashReportsSelected = ConfigReports.I.IsCashReportsSelected;
            SelectedReport = _isCashReportsSelected ? _selectedCashReport : _selectedTournamentReport;
            RefreshCommand = new RelayCommand(ExecuteRefreshCommand, CanExecuteRefreshCommand);

            // An id of 0 means no alias is stored. A stored alias is restored in preference to a
            // stored player, and the selection handlers below keep only one of the two set.
            var alias = ConfigReports.I.LastSelectedAliasId != 0 ? ConfigReports.I.LastSelectedAliasId.GetEntity<PlayerAlias>() : null;
            if (alias != null)
            {
                // The match is looked up by id in the dialog's own Aliases list, so the dialog
                // selects its list item; if no item matches, SelectedObject becomes null.
                PlayerDialog.SelectedObject = PlayerDialog.Aliases.FirstOrDefault(x => x.Model.Id == alias.Id);
                // OnSelectedPlayersChanged is async void, so the constructor returns before
                // statistics finish loading, with IsLoading still true.
                OnSelectedPlayersChanged(alias.GetPlayers());
            }
            else if (ConfigReports.I.LastSelectedPlayer.HasValue)
            {
                PlayerDialog.SelectedObject = ConfigReports.I.LastSelectedPlayer.Value;
                OnSelectedPlayersChanged(ConfigReports.I.LastSelectedPlayer.Value.GetPlayers());
            }

            // A hand import only flags that a refresh is needed, while application closing runs
            // the refresh.
            Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(OnHandImported);
            Workflow.EventAggregator.GetEvent<global::Common.CompositeEvents.ApplicationClosing>().Subscribe(OnApplicationExit);
        }

        public PlayerDialogViewModel PlayerDialog
        {
            get => _playerDialog;
            set => _playerDialog = value;
        }

        /// <summary>
        /// Both lists together are the set of reports that receive new statistics; Union drops any
        /// report that appears in both.
        /// </summary>
        private IEnumerable<ReportViewModel> ReportsViewModels => CashReports.Union(TournamentReports);

        public bool IsRefreshRequired
        {
            get => _isRefreshRequired;
            set
            {
                _isRefreshRequired = value;
                RaisePropertyChanged(nameof(IsRefreshRequired));
            }
        }

        public ObservableCollection<ReportViewModel> CashReports
        {
            get => _cashReports;
            set
            {
                _cashReports = value;
                RaisePropertyChanged(nameof(CashReports));
            }
        }
        public ReportViewModel SelectedCashReport
        {
            get => _selectedCashReport;
            set
            {
                _selectedCashReport = value;

                // A new cash selection changes the shown report only while the cash list is
                // active; otherwise it is kept until IsCashReportsSelected turns true.
                if (SelectedReport != value)
                {
                    if (IsCashReportsSelected)
                    {
                        SelectedReport = value;
                    }
                }

                RaisePropertyChanged(nameof(SelectedCashReport));
            }
        }

        public ReportViewModel SelectedTournamentReport
        {
            get => _selectedTournamentReport;
            set
            {
                _selectedTournamentReport = value;

                // Same rule as the cash selection, applied when the tournament list is active.
                if (SelectedReport != value && !IsCashReportsSelected)
                {
                    SelectedReport = value;
                }

                RaisePropertyChanged(nameof(SelectedTournamentReport));
            }
        }
        public ObservableCollection<ReportViewModel> TournamentReports
        {
            get => _tournamentReports;
            set
            {
                _tournamentReports = value;
                RaisePropertyChanged(nameof(TournamentReports));
            }
        }

        public bool IsCashReportsSelected
        {
            get => _isCashReportsSelected;
            set
            {
                // The early return avoids re-raising the change and re-saving the config when the
                // value is unchanged.
                if (_isCashReportsSelected == value) return;

                _isCashReportsSelected = value;

                RaisePropertyChanged(nameof(IsCashReportsSelected));

                // Going through SelectedReport makes ResetReports cancel the outgoing report and
                // update the incoming one.
                SelectedReport = value ? SelectedCashReport : SelectedTournamentReport;

                // The config is written only when it differs from the stored value.
                if (ConfigReports.I.IsCashReportsSelected == value) return;

                ConfigReports.I.IsCashReportsSelected = value;
                ConfigReports.I.Save();
            }
        }

        public ReportViewModel SelectedReport
        {
            get => _selectedReport;
            set
            {
                // ResetReports runs only on a real change, but assigning the same report still
                // raises PropertyChanged.
                if (_selectedReport != value)
                {
                    ResetReports(_selectedReport, value);
                }

                _selectedReport = value;

                RaisePropertyChanged(nameof(SelectedReport));
            }
        }

        /// <summary>
        /// A new NavigationMenuViewModel is built on every read.
        /// </summary>
        public NavigationMenuViewModel NavigationMenu => new NavigationMenuViewModel(Properties.Common.Reports);

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        public PlayerReportData PlayerReportData
        {
            get => _playerReportData;
            set => _playerReportData = value;
        }

        public ICommand RefreshCommand { get; set; }

        private void ExecuteRefreshCommand()
        {
            // The flag is cleared before the null check, so the command is disabled even when no
            // player is selected.
            IsRefreshRequired = false;

            if (PlayerDialog.SelectedPlayersProvider == null) return;

            OnSelectedPlayersChanged(PlayerDialog.SelectedPlayersProvider.GetPlayers());
        }

        private void ResetReports(ReportViewModel oldReport, ReportViewModel newReport)
        {
            // Only a report whose IsUpdated is false is cancelled or started, so a finished report
            // keeps its results when shown again.
            if(oldReport != null && !oldReport.IsUpdated)
            {
                oldReport.CancelUpdating();
            }
            if(newReport != null && !newReport.IsUpdated)
            {
                newReport.Update();
            }
        }

        /// <summary>
        /// Waits for tournament info, builds statistics for the players, gives them to every
        /// report, then updates only the shown one.
        /// </summary>
        public async void OnSelectedPlayersChanged(IEnumerable<NicknameRoom> players)
        {
            IsLoading = true;

            // waiting for tournament info to load
            if (_tournamentInfoRepository.IsLoading)
            {
                await _tournamentInfoRepository.WaitUntilLoadedAsync();
            }

            PlayersStatisticsData psd = await AliasHelper.GetPlayersPsdAsync(players.ToList());

            foreach (var report in ReportsViewModels)
            {
                // With IsUpdated cleared, ResetReports updates each other report the first time it
                // is shown with this data.
                report.IsUpdated = false;
                report.Psd = psd;
            }

            IsLoading = false;

            // The null-conditional handles an empty report list, where SelectedReport is null.
            SelectedReport?.Update();
        }

        public void OnPlayerAliasSelected(PlayerAlias alias)
        {
            // Clearing the player while storing the alias id keeps a single restore source for the
            // constructor.
            ConfigReports.I.LastSelectedPlayer = null;
            ConfigReports.I.LastSelectedAliasId = alias.Id;
            ConfigReports.I.Save();

            OnSelectedPlayersChanged(alias.GetPlayers());
        }

        public void OnPlayerSelected(NicknameRoom player)
        {
            ConfigReports.I.LastSelectedPlayer = player;
            // 0 is the "no alias" marker that the constructor checks.
            ConfigReports.I.LastSelectedAliasId = 0;
            ConfigReports.I.Save();

            OnSelectedPlayersChanged(player.GetPlayers());
        }

        private void OnHandImported(Hand hand)
        {
            // True when some selected player has the hand's room and appears in the hand by
            // nickname. With a null provider, the chain yields null, and the == true comparison
            // turns that into false.
            if (PlayerDialog.SelectedPlayersProvider?.GetPlayers().Any(x => x.Room == hand.Room && hand.GetPlayer(x.Nickname) != null) == true)
            {
                IsRefreshRequired = true;
            }
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnApplicationExit(object aArgs)
        {
            // The refresh is passed to DispatcherHelper.InvokeIfNotSTA at Normal priority; it
            // reloads only if a player provider exists.
            DispatcherHelper.InvokeIfNotSTA(ExecuteRefreshCommand, DispatcherPriority.Normal);
        }

        /// <summary>
        /// The command is enabled only while the flag set by OnHandImported is on.
        /// </summary>
        private bool CanExecuteRefreshCommand()
        {
            return IsRefreshRequired;
        }
    }
}
