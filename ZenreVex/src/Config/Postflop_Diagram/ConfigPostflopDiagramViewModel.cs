namespace ZenreVex.Config.Postflop_Diagram
{
    /// <summary>
    /// Edits the layout of the postflop diagram and the values its cells show.
    /// </summary>
    public class ConfigPostflopDiagramViewModel : ConfigViewModelBase<ConfigPostflopDiagram>
    {
        private bool _isVertical;
        private bool _showPercents;
        private bool _showHandsCount;
        private bool _showWeakHandsPercent;
        /// <summary>
        /// Every flag is stored independently; nothing here makes one setting depend on another.
        /// </summary>
        private bool _indicatorsHasEqualSizes;
        private bool _divideValuesByWtsd;

        public ConfigPostflopDiagramViewModel(ConfigPostflopDiagram model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Loads the six layout and value settings. Each setter raises PropertyChanged, so bound
        /// controls refresh.
        /// </summary>
        public override void SetModel(ConfigPostflopDiagram model)
        {
            IsVertical = model.IsVertical;
            ShowPercents = model.ShowPercents;
            ShowHandsCount = model.ShowHandsCount;
            ShowWeakHandsPercent = model.ShowWeakHandsPercent;
            IndicatorsHasEqualSizes = model.IndicatorsHasEqualSizes;
            DivideValuesByWtsd = model.DivideValuesByWtsd;
        }

        /// <summary>
        /// Writes all six settings into the passed model in place and returns it. A setting added
        /// to SetModel must be added here too, or its edits are lost on save.
        /// </summary>
        public override ConfigPostflopDiagram GetModel(ConfigPostflopDiagram model)
        {
            model.IsVertical = IsVertical;
            model.ShowPercents = ShowPercents;
            model.ShowHandsCount = ShowHandsCount;
            model.ShowWeakHandsPercent = ShowWeakHandsPercent;
            model.IndicatorsHasEqualSizes = IndicatorsHasEqualSizes;
            model.DivideValuesByWtsd = DivideValuesByWtsd;
            return model;
        }

        public bool IsVertical { get => _isVertical; set { _isVertical = value; RaisePropertyChanged(); } }

        public bool ShowPercents { get => _showPercents; set { _showPercents = value; RaisePropertyChanged(); } }

        public bool ShowHandsCount { get => _showHandsCount; set { _showHandsCount = value; RaisePropertyChanged(); } }

        public bool ShowWeakHandsPercent { get => _showWeakHandsPercent; set { _showWeakHandsPercent = value; RaisePropertyChanged(); } }

        public bool IndicatorsHasEqualSizes { get => _indicatorsHasEqualSizes; set { _indicatorsHasEqualSizes = value; RaisePropertyChanged(); } }

        public bool DivideValuesByWtsd { get => _divideValuesByWtsd; set { _divideValuesByWtsd = value; RaisePropertyChanged(); } }
    }
}
