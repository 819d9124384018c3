using System.Collections.ObjectModel;
using System.Linq;
using Common;

namespace ZenreVex.Config
{
    /// <summary>
    /// Edits the game types the user keeps apart; each one's game type is edited in its own
    /// GameTypeViewModel, which writes back into that option.
    /// </summary>
    public class ConfigGameTypesViewModel : ConfigViewModelBase<ConfigGameTypes>
    {
        private ObservableCollection<GameTypeViewModel> _gameTypes;

        public ConfigGameTypesViewModel(ConfigGameTypes model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigGameTypes model)
        {
            GameTypes = model.GameTypes.Select(x => new GameTypeViewModel(x.GameType, true, this)).ToObservableCollection();
        }

        public override ConfigGameTypes GetModel(ConfigGameTypes model)
        {
            foreach (GameTypeViewModel gameType in GameTypes)
                gameType.GetModel();
            return model;
        }

        public ObservableCollection<GameTypeViewModel> GameTypes { get => _gameTypes; set { _gameTypes = value; RaisePropertyChanged(); } }
    }
}
