namespace ZenreVex.Common
{
    using System.Collections.Generic;
    using System.Windows.Input;
    using global::Common;
    using Config;
    using Hud;
    using Model;

    /// <summary>
    /// The dialog of a table's HUD that switches the HUD profile of the table's game type, or the
    /// game type the table is taken as; the observer (the table's HUD) saves the choice and shows
    /// the HUD again.
    /// </summary>
    public class SwitchProfileGametypeDialogViewModel : ObservableObject
    {
        private readonly ISwitchProfileDialogObserver _observer;

        public SwitchProfileGametypeDialogViewModel(ISwitchProfileDialogObserver observer, GameTypeOption gameType)
        {
            _observer = observer;
            GameType = gameType;
            SwitchProfileCommand = new RelayCommand<HudProfile>(x => _observer.OnProfileSwitched(GameType, x.Id), x => x != null);
            SwitchGameTypeCommand = new RelayCommand<GameTypeOption>(x => _observer.OnGameTypeSwitched(x, x.HudProfileId), x => x != null);
        }

        /// <summary>
        /// The game type the table is taken as now.
        /// </summary>
        public GameTypeOption GameType { get; }

        /// <summary>
        /// Empty while no HUD profiles are loaded.
        /// </summary>
        public List<HudProfile> HudProfiles => Workflow.Get<Repository<HudProfile>>()?.ListObjects ?? new List<HudProfile>();

        public List<GameTypeOption> GameTypes => ConfigGameTypes.I.GameTypes;

        /// <summary>
        /// Takes the HUD profile for the game type.
        /// </summary>
        public ICommand SwitchProfileCommand { get; }

        /// <summary>
        /// Takes the game type, with its own HUD profile.
        /// </summary>
        public ICommand SwitchGameTypeCommand { get; }
    }
}
