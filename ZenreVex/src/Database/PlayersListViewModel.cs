/*
 * Keeps the players list that this view model shows. It rebuilds the list from the players and
 * statistics repositories on a pool thread, applies the saved cash or tournament filter and can
 * sort by hands played. Loads, additions, sort requests, statistics changes and statistics clears
 * arrive as aggregator events and are mostly marshalled onto the dispatcher. ApplyFilter runs one
 * at a time behind a semaphore. A clear-in-progress flag and a cancellation source stop a stale
 * run from publishing its result. Text search fills a second collection, separate from the
 * filtered list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using Common;
using ZenreVex.Common.SearchDialog;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.Poker;
using Gurock.SmartInspect;
using ZenreVex.Common;
using System.Windows.Threading;

namespace ZenreVex.Database
{
    /// <summary>
    /// Exposes the filtered list and the search results as collections plus ListCollectionView
    /// wrappers; the view binds through the wrappers, whose setters raise change notifications.
    /// </summary>
    public class PlayersListViewModel : ObservableObject, ISearchBoxObserver
    {

        /// <summary>
        /// Each ApplyFilter run replaces this with a fresh source, so a statistics clear cancels
        /// only the latest run.
        /// </summary>
        private CancellationTokenSource _findPlayerOptCancellationTokenSource;

        /// <summary>
        /// Has no change notification of its own; bindings see a new list when FilteredPlayersView
        /// is replaced.
        /// </summary>
        public ObservableCollection<PlayerInListViewModel> FilteredPlayers { get; set; }

        private ListCollectionView _filteredPlayersView;
        public ListCollectionView FilteredPlayersView
        {
            get { return _filteredPlayersView; }
            set { _filteredPlayersView = value; RaisePropertyChanged(nameof(FilteredPlayersView)); }
        }

        public ObservableCollection<PlayerInListViewModel> FoundPlayers { get; set; }

        private ListCollectionView _foundPlayersView;
        public ListCollectionView FoundPlayersView
        {
            get { return _foundPlayersView; }
            set { _foundPlayersView = value; RaisePropertyChanged(nameof(FoundPlayersView)); }
        }

        private SearchBoxViewModel _searchBox;
        public SearchBoxViewModel SearchBox
        {
            get { return _searchBox; }
            set { _searchBox = value; RaisePropertyChanged(nameof(SearchBox)); }
        }

        private PlayersRepository _playersRepository;
        private PlayersBaseStatsRepository _playersStatsRepository;
        private PlayerNotesProvider _notesProvider;

        private int _playersCount;

        public static int MaxPlayersToShow = 200;

        /// <summary>
        /// Setting the count also recomputes HasPlayers, so resetting it to 0 hides the list
        /// through HasPlayers as well.
        /// </summary>
        public int PlayersCount
        {
            get { return _playersCount; }
            set {
                _playersCount = value;
                HasPlayers = PlayersCount > 0;
                RaisePropertyChanged(nameof(PlayersCount));
            }
        }

        private bool _hasPlayers;
        public bool HasPlayers
        {
            get { return _hasPlayers; }
            set { _hasPlayers = value; RaisePropertyChanged(nameof(HasPlayers)); }
        }

        private bool _isSearching;
        public bool IsSearching
        {
            get { return _isSearching; }
            set { _isSearching = value; RaisePropertyChanged(nameof(IsSearching)); }
        }

        private bool _isUpdatingPlayers;
        public bool IsUpdatingPlayers
        {
            get { return _isUpdatingPlayers; }
            set { _isUpdatingPlayers = value; RaisePropertyChanged(nameof(IsUpdatingPlayers)); }
        }

        private bool _isRefreshRequired;
        public bool IsRefreshRequired
        {
            get { return _isRefreshRequired; }
            set { _isRefreshRequired = value; RaisePropertyChanged(nameof(IsRefreshRequired)); }
        }

        private PlayersCashFilterViewModel _cashFilter;
        public PlayersCashFilterViewModel CashFilter
        {
            get { return _cashFilter; }
            set { _cashFilter = value; RaisePropertyChanged(nameof(CashFilter)); }
        }

        private PlayersTournamentsFilterViewModel _tournamentsFilter;
        public PlayersTournamentsFilterViewModel TournamentsFiter
        {
            get { return _tournamentsFilter; }
            set { _tournamentsFilter = value; RaisePropertyChanged(nameof(TournamentsFiter)); }
        }

        private bool _isInCashMode;

        public bool IsInCashMode
        {
            get { return _isInCashMode; }
            // Switching mode also moves the sort column to the hands count of that mode, e.g. true
            // selects "HandsCash".
            set { _isInCashMode = value; RaisePropertyChanged(nameof(IsInCashMode)); SortingColumnId = value ? "HandsCash" : "HandsTournaments"; }
        }

        private string _sortingColumnId;
        public string SortingColumnId
        {
            get { return _sortingColumnId; }
            // Mode changes can come from event handlers, so the notification goes through
            // DispatcherHelper.InvokeIfNotSTA rather than being raised directly.
            set { _sortingColumnId = value; DispatcherHelper.InvokeIfNotSTA(() => RaisePropertyChanged(nameof(SortingColumnId)), DispatcherPriority.Normal); }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // The setting is saved only on a real change, but the notification is raised on
                // every set.
                if (_isExpanded != value)
                {
                    _isExpanded = value;

                    ConfigPlayersList.I.IsExpanded = value;
                    ConfigPlayersList.I.Save();
                }

                RaisePropertyChanged(nameof(IsExpanded));
            }
        }

        private bool _toSortInUIThread;
        public bool ToSortInUIThread
        {
            get { return _toSortInUIThread; }
            set { _toSortInUIThread = value; RaisePropertyChanged(nameof(ToSortInUIThread)); }
        }

        public PlayersListViewModel()
        {
            _playersRepository = Workflow.Get<PlayersRepository>();
            _playersStatsRepository = Workflow.Get<PlayersBaseStatsRepository>();
            _notesProvider = Workflow.Get<PlayerNotesProvider>();
            // A single-slot semaphore makes overlapping ApplyFilter calls run one after another
            // instead of publishing lists out of order.
            _updatePlayersSemaphore = new SemaphoreSlim(1, 1);
            _isExpanded = ConfigPlayersList.I.IsExpanded;

            SearchBox = new SearchBoxViewModel(this);
            // Each filter view model starts from the saved filter and calls back on every change;
            // the callbacks move the work onto the dispatcher before reapplying.
            CashFilter = new PlayersCashFilterViewModel(ConfigPlayersList.I.PlayersCashFilter, OnCashFilterUpdated);
            TournamentsFiter = new PlayersTournamentsFilterViewModel(ConfigPlayersList.I.PlayersTournamentsFilter, OnTournamentsFilterUpdated);

            // Reading OpenMainPopupCommand builds a new command, so this stores one instance for
            // the lifetime of the view model.
            OpenPlayersPopupCommand = OpenMainPopupCommand;
            // Refresh clears any search text and reapplies the current filter without re-sorting.
            RefreshCommand = new RelayCommand(OnSearchingCleared);

            Workflow.EventAggregator.GetEvent<PlayersLoaded>().Subscribe(OnPlayersLoaded);
            Workflow.EventAggregator.GetEvent<PlayersAdded>().Subscribe(OnPlayersAdded);
            Workflow.EventAggregator.GetEvent<PlayersListSortingByRequired>().Subscribe(OnPlayersListSortingByRequired);
            Workflow.EventAggregator.GetEvent<PlayerStatisticsChanged>().Subscribe(OnPlayerStatisticsChanged);
            Workflow.EventAggregator.GetEvent<StatisticsEventStreamCleared>().Subscribe(OnStatisticsEventStreamCleared);

            // A list opened after start-up has loaded the players fills itself now.
            if (_playersRepository.IsLoaded && _playersStatsRepository.IsLoaded)
                OnPlayersLoaded(null);
        }

        public ICommand OpenPlayersPopupCommand { get; set; }

        public ICommand RefreshCommand { get; set; }

        /// <summary>
        /// The getter builds a new command on every read; it can run only while tournament mode is
        /// active.
        /// </summary>
        public ICommand SwitchToCashModeCommand => new RelayCommand(() =>
        {
            IsInCashMode = true;

            ConfigPlayersList.I.IsCashSelected = true; ConfigPlayersList.I.Save();

            // The list is rebuilt only if either saved filter differs from its default; otherwise
            // the mode change just moves the sort column. For example, with a non-default
            // tournament filter and a default cash filter, switching to cash reapplies a null
            // filter and restores the full list.
            if (!ConfigPlayersList.I.PlayersTournamentsFilter.IsDefault() || !ConfigPlayersList.I.PlayersCashFilter.IsDefault())
                ApplyFilter(GenerateUserFiltersFunc(), toSort: true);
        }, 
        canExecute: () => !IsInCashMode);

        public RelayCommand<PlayerInListViewModel> OpenMainPopupCommand => new RelayCommand<PlayerInListViewModel>(
            execute: async (player) =>
            {
                LogSessions.UserActions.LogMessage("User opens main popup from players' list \"{0}\", {1}", player.Nickname, player.Room);

                // The cache lookup runs on a pool thread; a player with no cached data throws, and
                // this async lambda cannot surface that to its caller, so it is logged here.
                try
                {
                    // The cache is keyed by the nickname combined with the room.
                    var psd = await Task.Factory.StartNew(() => Workflow.Get<PsdCache>().GetPsd(player.Nickname.ToNicknameRoom(player.Room)));
                    if (psd == null)
                        throw new InvalidOperationException("no data on the player");
                    // Asks first with the inverted cash flag and falls back to the other game kind
                    // only when that returns null.
                    var majorgameType = psd.GetMajorGameType(!IsInCashMode) ?? psd.GetMajorGameType(IsInCashMode);
                    StatisticsPopupService.ShowMainPopup(player.Nickname, player.Room, majorgameType, new StatisticsViewContext {IsOpenedFromPlayersList = true}, psd : psd);
                }
                catch (Exception ex)
                {
                    LogSessions.Main.LogException("Opening the main popup from the players' list", ex);
                }
            }
        );

        /// <summary>
        /// Opens the colour marker dialog of the player, which saves the marker chosen when it closes.
        /// </summary>
        public RelayCommand<PlayerInListViewModel> OpenColorMarkerDialogCommand => new RelayCommand<PlayerInListViewModel>(player =>
            new ColorMarkerDialogView
            {
                Title = player.Nickname,
                DataContext = new ColorMarkerDialogViewModel(player.HandsData.Player, null, Workflow.Get<IColorMarkersProvider>())
            }.Show(),
            canExecute: player => player != null);

        public ICommand SwitchToTrnyModeCommand => new RelayCommand(() =>
        {
            IsInCashMode = false;

            ConfigPlayersList.I.IsCashSelected = false; ConfigPlayersList.I.Save();

            if (!ConfigPlayersList.I.PlayersTournamentsFilter.IsDefault() || !ConfigPlayersList.I.PlayersCashFilter.IsDefault())
                ApplyFilter(GenerateUserFiltersFunc(), toSort: true);
        },
        canExecute: () => IsInCashMode);

        /// <summary>
        /// Returns null when the filter of the current mode is default, which ApplyFilter treats as
        /// keeping every player. The predicate reads the config filter each time it runs, not a
        /// copy taken here.
        /// </summary>
        private Func<PlayerInListViewModel, bool> GenerateUserFiltersFunc()
        {
            if (IsInCashMode)
            {
                return ConfigPlayersList.I.PlayersCashFilter.IsDefault() ? null : (Func<PlayerInListViewModel, bool>)(x => x.HitsFilter(ConfigPlayersList.I.PlayersCashFilter));
            }

            return ConfigPlayersList.I.PlayersTournamentsFilter.IsDefault() ? null : (Func<PlayerInListViewModel, bool>)(x => x.HitsFilter(ConfigPlayersList.I.PlayersTournamentsFilter));
        }

        /// <summary>
        /// The filter is always saved; the list is rebuilt only in tournament mode and only outside
        /// a statistics clear, and without sorting, so repository order is kept.
        /// </summary>
        private void OnTournamentsFilterChanged(PlayersTournametnsFilter x)
        {
            var filter = x;
            LogSessions.Main.EnterMethod("PlayerListViewModel.OnTournamentsFilterChanged");
            ConfigPlayersList.I.PlayersTournamentsFilter = filter;
            ConfigPlayersList.I.Save();

            if (!IsInCashMode && !_isProcessingStatiscsCleared)
                ApplyFilter(filter.IsDefault() ? null : (Func<PlayerInListViewModel, bool>)(player => player.HitsFilter(filter)));
            LogSessions.Main.LeaveMethod("PlayerListViewModel.OnTournamentsFilterChanged");
        }

        /// <summary>
        /// Same as the tournament version, but the filter takes effect only in cash mode.
        /// </summary>
        private void OnCashFilterChanged(PlayersCashFilter x)
        {
            var filter = x;
            LogSessions.Main.EnterMethod("PlayerListViewModel.OnCashFilterChanged");
            ConfigPlayersList.I.PlayersCashFilter = filter;
            ConfigPlayersList.I.Save();

            if (IsInCashMode && !_isProcessingStatiscsCleared)
                ApplyFilter(filter.IsDefault() ? null : (Func<PlayerInListViewModel, bool>)(player => player.HitsFilter(filter)));
            LogSessions.Main.LeaveMethod("PlayerListViewModel.OnCashFilterChanged");
        }

        /// <summary>
        /// Filter view models may call back from any thread; this moves the handling onto the
        /// dispatcher so the saving and the ApplyFilter start run there.
        /// </summary>
        private void OnCashFilterUpdated(PlayersCashFilter x)
        {
            DispatcherHelper.Invoke(() => OnCashFilterChanged(x), DispatcherPriority.Normal);
        }

        private void OnTournamentsFilterUpdated(PlayersTournametnsFilter x)
        {
            DispatcherHelper.Invoke(() => OnTournamentsFilterChanged(x), DispatcherPriority.Normal);
        }

        private SemaphoreSlim _updatePlayersSemaphore;

        /// <summary>
        /// Async void, so callers cannot await it. Within one run the filtering and sorting happen
        /// on a pool thread, and the results are published after the await. The clear flag is
        /// checked before waiting, again after the semaphore is acquired and once more after the
        /// work, because a statistics clear can start at any of those points.
        /// </summary>
        private async void ApplyFilter(Func<PlayerInListViewModel, bool> filterFunc, bool toSort = false)
        {
            LogSessions.Main.EnterMethod("PlayerListViewModel.UpdateAllPlayers");

            LogSessions.Main.LogStackTrace("StackTrace", new StackTrace());

            if (!_isProcessingStatiscsCleared)
            {
                await _updatePlayersSemaphore.WaitAsync();

                // Nothing is built until both repositories have loaded; a call before then only
                // takes and releases the semaphore.
                if (_playersRepository.IsLoaded && _playersStatsRepository.IsLoaded && !_isProcessingStatiscsCleared)
                {
                    IsUpdatingPlayers = true;

                    _findPlayerOptCancellationTokenSource = new CancellationTokenSource();

                    var findPlayerOpt = Task<ObservableCollection<PlayerInListViewModel>>.Factory.StartNew(() =>
                    {
                        var list = new List<PlayerInListViewModel>();
                        foreach(var player in GetAllPlayers())
                        {
                            // Checked per player, so a clear stops the scan early and the partial
                            // list is thrown away below.
                            if (_findPlayerOptCancellationTokenSource.IsCancellationRequested)
                                break;

                            if (filterFunc == null || filterFunc(player))
                                list.Add(player);
                        }

                        if(toSort)
                        {
                            // Sorting on the negated hands count gives descending order: counts
                            // 500, 20 and 300 become keys -500, -20 and -300, giving 500, 300, 20.
                            if (IsInCashMode)
                                list.SortBy(x => -x.HandsData.WinningsSummary.CashWinData.HandsCount);
                            else
                                list.SortBy(x => -x.HandsData.WinningsSummary.TournamentsWinData.HandsCount);
                        }
                        return list.ToObservableCollection();
                    });

                    var filteredPlayers = await findPlayerOpt;

                    // A cancelled run or one overlapped by a clear keeps the old list rather than
                    // publishing a stale one.
                    if (!_findPlayerOptCancellationTokenSource.IsCancellationRequested && !_isProcessingStatiscsCleared)
                    {
                        FilteredPlayers = filteredPlayers;

                        // The flag drops to false before the new view is set and goes back to true
                        // after it, so its observers see a false-to-true change around each sorted
                        // rebuild.
                        if (toSort)
                        {
                            ToSortInUIThread = false;
                        }

                        // While the repository reports no players, the view gets an empty list
                        // whatever the filter produced.
                        if (_playersRepository.GetPlayersCount() > 0)
                        {
                            LogSessions.Main.LogMessage("Setting FilteredPlayersView. Count = " + FilteredPlayers.Count);
                            FilteredPlayersView = new ListCollectionView(FilteredPlayers);
                        } 
                        else
                        {
                            LogSessions.Main.LogMessage("Setting FilteredPlayerView. Count = 0, because _playersRepository.GetPlayersCount() == 0 and FilteredPlayers.Count = " + FilteredPlayers.Count);
                            FilteredPlayersView = new ListCollectionView(new List<PlayerInListViewModel>());
                        }

                        if (toSort)
                        {
                            ToSortInUIThread = true;
                        }

                        // The count is the repository total, not the filtered count, so HasPlayers
                        // stays true even when the filter matches no one.
                        PlayersCount = _playersRepository.PlayersCount;
                    }

                    IsUpdatingPlayers = false;
                }

                // Reached on both branches after the wait, so the next queued run can proceed.
                _updatePlayersSemaphore.Release();
            }

            LogSessions.Main.LeaveMethod("PlayerListViewModel.UpdateAllPlayers");
        }

        /// <summary>
        /// Lazy: every enumeration builds new row view models from the repository.
        /// </summary>
        private IEnumerable<PlayerInListViewModel> GetAllPlayers() => ConvertToPlayerViewModel(_playersRepository.GetAllPlayers());

        public void OnSearchStarted()
        {
            IsSearching = true;
        }

        public void OnSearchCompleted()
        {
            IsSearching = false;
        }

        /// <summary>
        /// Searches every nickname containing the text (int.MaxValue places no limit) on a pool
        /// thread and shows the matches in FoundPlayers, leaving the filtered list untouched.
        /// </summary>
        public async void OnSearchedTextChanged(string searchedText)
        {
            var findPlayerOpt = Task<ObservableCollection<PlayerInListViewModel>>.Factory.StartNew(() =>
            {
                return ConvertToPlayerViewModel(SearchHelper.SearchByContain(searchedText, _playersRepository.GetAllPlayers(), x => x.Player.Nickname, int.MaxValue)).ToObservableCollection();
            });

            IsUpdatingPlayers = true;
            FoundPlayers = await findPlayerOpt;
            FoundPlayersView = new ListCollectionView(FoundPlayers);
            IsUpdatingPlayers = false;
        }

        /// <summary>
        /// Each row pairs the player's hands data with the stats looked up by nickname and room;
        /// because Select is deferred, the lookups happen while the caller enumerates.
        /// </summary>
        private IEnumerable<PlayerInListViewModel> ConvertToPlayerViewModel(IEnumerable<PlayerHandsData> datas) => datas.Select(x => new PlayerInListViewModel(x, _playersStatsRepository.Get(x.Player.Nickname, x.Player.Room), false));

        /// <summary>
        /// Set only while OnStatisticsEventStreamCleared runs, so filter callbacks and ApplyFilter
        /// calls made in that window leave the list alone.
        /// </summary>
        public bool _isProcessingStatiscsCleared;

        /// <summary>
        /// The flag is raised first so that a filter change made during the reset below, and any
        /// running ApplyFilter, skips publishing. The running scan is cancelled, both lists are
        /// dropped, the count is zeroed and both filters are reset, then the flag is lowered.
        /// </summary>
        private void OnStatisticsEventStreamCleared(object state)
        {
            _isProcessingStatiscsCleared = true;

            _findPlayerOptCancellationTokenSource?.Cancel();
            FoundPlayers = null;
            FoundPlayersView = null;

            FilteredPlayers = null;
            FilteredPlayersView = null;

            IsSearching = false;

            PlayersCount = 0;
            CashFilter.ResetExecute();
            TournamentsFiter.ResetExecute();
            _isProcessingStatiscsCleared = false;
        }

        /// <summary>
        /// A saved mode choice wins; when none is saved (null), the mode follows whichever of cash
        /// or tournament hands is larger. The whole step runs on the dispatcher.
        /// </summary>
        private void OnPlayersLoaded(object _)
        {
            DispatcherHelper.Invoke(() => {
                IsInCashMode = ConfigPlayersList.I.IsCashSelected ?? _playersRepository.CashHandsMoreThanTournaments;
                ApplyFilter(GenerateUserFiltersFunc(), toSort: true);
            }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Only fills an empty list, and only when no rebuild is running and at least one player
        /// arrived; later additions just wait for a refresh.
        /// </summary>
        private void OnPlayersAdded(int addedCount)
        {
            if (PlayersCount == 0)
            {
                if (!IsUpdatingPlayers && addedCount > 0)
                {
                    // Ties go to tournament mode: 10 tournament hands against 10 cash hands gives
                    // false.
                    IsInCashMode = _playersRepository.TourneyHandsCount < _playersRepository.CashHandsCount;

                    ApplyFilter(GenerateUserFiltersFunc(), toSort: true);

                    IsRefreshRequired = false;
                }
            }
        }

        /// <summary>
        /// The event argument is ignored; the current filter is reapplied with sorting.
        /// </summary>
        private void OnPlayersListSortingByRequired(int _)
        {
            DispatcherHelper.Invoke(() => {
                ApplyFilter(GenerateUserFiltersFunc(), toSort: true);
            }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Clearing the search text returns the view to the filtered list, and the reapply also
        /// clears the pending refresh flag.
        /// </summary>
        private void OnSearchingCleared()
        {
            IsSearching = false;
            SearchBox.SearchedText = null;
            ApplyFilter(GenerateUserFiltersFunc(), toSort: false);
            IsRefreshRequired = false;
        }

        /// <summary>
        /// Statistics changes do not rebuild the list; they only mark it as needing a refresh. The
        /// flag is checked before dispatching so repeated changes do not queue more dispatcher
        /// work.
        /// </summary>
        private void OnPlayerStatisticsChanged(PlayerHandsData playerHandsData)
        {
            if (!IsRefreshRequired)
            {
                DispatcherHelper.Invoke(() =>
                {
                    IsRefreshRequired = true;
                }, DispatcherPriority.Normal);
            }
        }
    }
}
