namespace ZenreVex.Config
{
    /// <summary>
    /// Edits where the preflop diagram shows the alternative range.
    /// </summary>
    public class ConfigPreflopDiagramViewModel : ConfigViewModelBase<ConfigPreflopDiagram>
    {
        private bool _displayAlternativeRangeInHUD;
        private bool _displayAlternativeRangeInPopups;
        private bool _displayAlternativeRangeInStatInfo;
        /// <summary>
        /// Stored apart from DisplayAlternativeRangeInStatInfo; nothing here makes one depend on
        /// the other.
        /// </summary>
        private bool _separateAlternativeRangeInStatInfo;

        public ConfigPreflopDiagramViewModel(ConfigPreflopDiagram model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Loads the four flags. Each setter raises PropertyChanged, so bound controls refresh.
        /// </summary>
        public override void SetModel(ConfigPreflopDiagram model)
        {
            DisplayAlternativeRangeInHUD = model.DisplayAlternativeRangeInHUD;
            DisplayAlternativeRangeInPopups = model.DisplayAlternativeRangeInPopups;
            DisplayAlternativeRangeInStatInfo = model.DisplayAlternativeRangeInStatInfo;
            SeparateAlternativeRangeInStatInfo = model.SeparateAlternativeRangeInStatInfo;
        }

        /// <summary>
        /// Writes all four flags into the passed model in place and returns it. A flag added to
        /// SetModel must be added here too, or its edits are lost.
        /// </summary>
        public override ConfigPreflopDiagram GetModel(ConfigPreflopDiagram model)
        {
            model.DisplayAlternativeRangeInHUD = DisplayAlternativeRangeInHUD;
            model.DisplayAlternativeRangeInPopups = DisplayAlternativeRangeInPopups;
            model.DisplayAlternativeRangeInStatInfo = DisplayAlternativeRangeInStatInfo;
            model.SeparateAlternativeRangeInStatInfo = SeparateAlternativeRangeInStatInfo;
            return model;
        }

        public bool DisplayAlternativeRangeInHUD { get => _displayAlternativeRangeInHUD; set { _displayAlternativeRangeInHUD = value; RaisePropertyChanged(); } }

        public bool DisplayAlternativeRangeInPopups { get => _displayAlternativeRangeInPopups; set { _displayAlternativeRangeInPopups = value; RaisePropertyChanged(); } }

        public bool DisplayAlternativeRangeInStatInfo { get => _displayAlternativeRangeInStatInfo; set { _displayAlternativeRangeInStatInfo = value; RaisePropertyChanged(); } }

        public bool SeparateAlternativeRangeInStatInfo { get => _separateAlternativeRangeInStatInfo; set { _separateAlternativeRangeInStatInfo = value; RaisePropertyChanged(); } }
    }
}
