using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.Config
{
    /// <summary>
    /// Edits the bet sizing options the stats are split by, and whether bet sizing stats are
    /// built at all.
    /// </summary>
    public class ConfigBetSizingViewModel : ConfigViewModelBase<ConfigBetSizing>
    {
        private bool _doNotCalculateBetSizingStats;
        private BetSizingListViewModel _betSizingOptions;

        public ConfigBetSizingViewModel(ConfigBetSizing model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigBetSizing model)
        {
            DoNotCalculateBetSizingStats = model.DoNotCalculateBetSizingStats;
            // Each call builds a new list view model with a fresh UndoRedoManager, so the undo
            // history starts empty again.
            BetSizingOptions = new BetSizingListViewModel(model.BetSizingOptions, new UndoRedoManager());
        }

        /// <summary>
        /// Writes into the passed model and returns it; BetSizingOptions is null until SetModel has
        /// run.
        /// </summary>
        public override ConfigBetSizing GetModel(ConfigBetSizing model)
        {
            model.DoNotCalculateBetSizingStats = DoNotCalculateBetSizingStats;
            model.BetSizingOptions = BetSizingOptions.GetModel();
            return model;
        }

        /// <summary>
        /// The setters raise PropertyChanged even when the value is unchanged.
        /// </summary>
        public bool DoNotCalculateBetSizingStats { get => _doNotCalculateBetSizingStats; set { _doNotCalculateBetSizingStats = value; RaisePropertyChanged(); } }

        public BetSizingListViewModel BetSizingOptions { get => _betSizingOptions; set { _betSizingOptions = value; RaisePropertyChanged(); } }
    }
}
