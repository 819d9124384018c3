namespace ZenreVex.Config
{
    /// <summary>
    /// Edits the replayer settings.
    /// </summary>
    public class ConfigReplayerViewModel : ConfigViewModelBase<ConfigReplayer>
    {
        private bool _synscronizeHUDWithRealGame;

        public ConfigReplayerViewModel(ConfigReplayer model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Loads the single flag; the setter raises PropertyChanged.
        /// </summary>
        public override void SetModel(ConfigReplayer model)
        {
            SynscronizeHUDWithRealGame = model.SynscronizeHUDWithRealGame;
        }

        /// <summary>
        /// Writes the flag into the passed model and returns that same instance.
        /// </summary>
        public override ConfigReplayer GetModel(ConfigReplayer model)
        {
            model.SynscronizeHUDWithRealGame = SynscronizeHUDWithRealGame;
            return model;
        }

        public bool SynscronizeHUDWithRealGame { get => _synscronizeHUDWithRealGame; set { _synscronizeHUDWithRealGame = value; RaisePropertyChanged(); } }
    }
}
