/*
 * View model for a player picker that exposes saved aliases and a list of recently picked players.
 * It holds the current pick as either a NicknameRoom or an alias view model. Each pick is recorded
 * in ConfigPlayerDialog, saved, and passed on to an observer. Picks are refused with a dialog
 * while a manual import runs. The recent list is rebuilt from config when the config singleton
 * changes or players load, and is emptied when the statistics event stream is cleared.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.CompositeEvents;
using ZenreVex.Common.SearchDialog;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.Poker;
using System.Collections.Generic;
using System.Windows.Threading;

namespace ZenreVex.Common
{
    public class PlayerDialogViewModel : ObservableObject
    {
        private readonly IPlayerDialogObserver _observer;
        private PlayersRepository _playersRepository;
        private ObservableCollection<PlayerAliasViewModel> _aliases;
        private ObservableCollection<NicknameRoom> _lastSelectedPlayers;
        /// <summary>
        /// Set by SelectPlayer to a NicknameRoom and by SelectAlias to a PlayerAliasViewModel.
        /// </summary>
        private object _selectedObject;
        private bool _openState;
        private ImportStateProvider _importStateProvider;

        /// <summary>
        /// Lists the aliases and the players picked last, and keeps the recent list up to date
        /// as the settings are saved and the players loaded or cleared.
        /// </summary>
        public PlayerDialogViewModel(IPlayerDialogObserver observer)
        {
            _observer = observer;
            _playersRepository = Workflow.Get<PlayersRepository>();
            _importStateProvider = Workflow.Get<ImportStateProvider>();
            // A missing repository or a null ListObjects yields an empty alias list instead of a
            // null collection.
            Aliases = (Workflow.Get<Repository<PlayerAlias>>()?.ListObjects ?? new List<PlayerAlias>()).Select(x => new PlayerAliasViewModel(x)).ToObservableCollection();
            // Runs before anything is selected, so here the filter only drops players the
            // repository does not contain.
            FillLastSelectedPlayers();

            Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigPlayerDialog>>().Subscribe(ConfigOnInitEvent);
            Workflow.EventAggregator.GetEvent<PlayersLoaded>().Subscribe(LastPlayerChanged);
            Workflow.EventAggregator.GetEvent<StatisticsEventStreamCleared>().Subscribe(LastPlayerSaved);
        }

        public ObservableCollection<PlayerAliasViewModel> Aliases
        {
            get => _aliases;
            set => _aliases = value;
        }

        public ObservableCollection<NicknameRoom> LastSelectedPlayers
        {
            get => _lastSelectedPlayers;
            set
            {
                _lastSelectedPlayers = value; 
                RaisePropertyChanged(nameof(LastSelectedPlayers));
            }
        }

        public object SelectedObject
        {
            get => _selectedObject;
            set
            {
                _selectedObject = value;
                // Any assignment closes the open state, so making a pick also closes the view.
                if (IsOpened) IsOpened = false;
                RaisePropertyChanged(nameof(SelectedObject));
            }
        }
        
        public IPlayersProvider SelectedPlayersProvider
        {
            get
            {
                // If the selection is not itself a provider, an alias view model supplies its
                // model instead; any other object gives null.
                var provider = SelectedObject as IPlayersProvider;
                if (provider == null)
                {
                    var alias = SelectedObject as PlayerAliasViewModel;
                    if (alias == null) return null;
                    provider = alias.GetModel();
                }

                return provider;
            }
        }
        
        public bool IsOpened
        {
            get => _openState;
            set
            {
                _openState = value;
                RaisePropertyChanged(nameof(IsOpened));
            }
        }
        
        /// <summary>
        /// Each get builds a new command instance.
        /// </summary>
        public ICommand ChoosePlayerCommand => new RelayCommand(ChoosePlayer);
        public ICommand EditAliasesCommand => new RelayCommand(EditAliases);
        public RelayCommand<PlayerAliasViewModel> SelectAliasCommand =>
            new RelayCommand<PlayerAliasViewModel>(SelectAlias, CanSelectAlias);
        public RelayCommand<NicknameRoom> SelectPlayerCommand =>
            new RelayCommand<NicknameRoom>(SelectPlayer, CanSelectPlayer);

        private void ChoosePlayer()
        {
            // The import check runs both before and after the modal search dialog, because an
            // import may start while the dialog is shown.
            if (CheckForImportRunning()) return;

            var nicknameRoom = SearchPlayerService.ShowSearchPlayerDialog();
            if (CheckForImportRunning()) return;

            // Only a found player that differs from the current pick is selected; cancelling
            // leaves the selection unchanged.
            if (nicknameRoom.HasValue && !Equals(nicknameRoom.Value, SelectedObject))
            {
                SelectPlayer(nicknameRoom.Value);
            }
        }

        private void SelectAlias(PlayerAliasViewModel alias)
        {
            if (CheckForImportRunning()) return;

            // The order is: set the selection, record it in config, save, then notify the observer
            // with the alias entity looked up by id.
            SelectedObject = alias;
            ConfigPlayerDialog.I.OnAliasSelected(alias.Model.Id);
            ConfigPlayerDialog.I.Save();
            _observer?.OnPlayerAliasSelected(MultyEntityExtensions.GetEntity<PlayerAlias>(alias.Model.Id));
        }

        private void SelectPlayer(NicknameRoom nicknameRoom)
        {
            // Re-picking the current player returns before the import check, so no dialog is shown
            // in that case.
            if (Equals(nicknameRoom, SelectedObject))
            {
                return;
            }

            if (CheckForImportRunning()) return;

            SelectedObject = nicknameRoom;
            ConfigPlayerDialog.I.OnPlayerSelected(nicknameRoom);
            ConfigPlayerDialog.I.Save();
            _observer?.OnPlayerSelected(nicknameRoom);
            // The picked player leaves the recent list so it is not offered while selected.
            LastSelectedPlayers.RemoveIfExists(nicknameRoom);
        }
        
        private void FillLastSelectedPlayers()
        {
            // Excludes the current pick and any player the repository does not contain. For
            // example, with recent players A, B and C, where B is selected and C is unknown, the
            // list becomes [A].
            LastSelectedPlayers = ConfigPlayerDialog.I.LastSelectedPlayers.Where(x => !Equals(x, SelectedObject) && _playersRepository.ContainsPlayer(x)).ToObservableCollection();
        }

        private void EditAliases()
        {
            Func<ConfigWindow> initMethod = () => WindowPositionHelper.SetOpenInCenterMouse(new ConfigWindow());

            var configWindow = OpenWindowHelper.OpenWindowOrActivate(initMethod);

            // Finds the ConfigView inside the window content and switches it to the aliases tab.
            var configView = configWindow.Content.Cast<FrameworkElement>().FindChild<ConfigView>();
            configView.AliasesTab.IsSelected = true;

            IsOpened = false;
        }

        public IEnumerable<NicknameRoom> GetSelectedPlayers()
        {
            // Null when nothing usable is selected; callers must handle that.
            return SelectedPlayersProvider?.GetPlayers();
        }

        private bool CanSelectPlayer(NicknameRoom nicknameRoom)
        {
            return !Equals(SelectedObject, nicknameRoom);
        }

        private bool CanSelectAlias(PlayerAliasViewModel alias)
        {
            // Compares by reference, while CanSelectPlayer uses Equals.
            return SelectedObject != alias;
        }

        private bool CheckForImportRunning()
        {
            if (_importStateProvider.IsManualImportRunning)
            {
                // Shows an OK dialog and returns true so the caller abandons the pick.
                Workflow.Get<IMessageDialogService>().ShowOkDialog(Properties.MainWindow.YouCantCangePlayerDuringImport);
                return true;
            }

            return false;
        }

        private void AddAlias(PlayerAlias alias)
        {
            Aliases.Add(new PlayerAliasViewModel(alias));
        }
        
        private void ReplaceAlias(PlayerAlias alias)
        {
            // Matches on model id; an id with no view model is ignored.
            var aliasVm = Aliases.FirstOrDefault(x => x.Model.Id == alias.Id);
            aliasVm?.SetModel(alias);
        }
        
        private void RemoveAlias(PlayerAlias alias)
        {
            // Removes the view models whose model id matches the given alias.
            Aliases.Remove(aliasVm => aliasVm.Model.Id == alias.Id);
        }

        private void ConfigOnInitEvent(ConfigPlayerDialog config)
        {
            // The config event may arrive off an STA thread; in that case the refill goes through
            // the dispatcher at Normal priority.
            DispatcherHelper.InvokeIfNotSTA(FillLastSelectedPlayers, DispatcherPriority.Normal);
        }

        private void LastPlayerSaved(object obj)
        {
            // The null-conditional covers a list that has not been filled.
            LastSelectedPlayers?.Clear();
        }
        
        private void LastPlayerChanged(object obj)
        {
            FillLastSelectedPlayers();
        }
    }
}
