namespace ZenreVex.Config
{
    /// <summary>
    /// Edits how stat values and their opportunities are shown in the data views.
    /// </summary>
    public class ConfigDataViewGeneralViewModel : ConfigViewModelBase<ConfigDataViewGeneral>
    {
        private bool _display99InsteadOf100;
        private double _maxValueToDisplayOneDecimal;
        private int _maxOppsToShowOpps;
        private bool _isOpportunitiesInScopes;
        private double _oppsFontSize;
        /// <summary>
        /// Kept as the text the model stores, not as a brush object.
        /// </summary>
        private string _oppsForegroundBrush;
        private int _maxOppsToEnableStatOpacity;
        private double _statOpacityInCaseOfSmallSample;

        public ConfigDataViewGeneralViewModel(ConfigDataViewGeneral model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Fills all eight settings from the model. Each setter raises PropertyChanged even when
        /// the value is unchanged.
        /// </summary>
        public override void SetModel(ConfigDataViewGeneral model)
        {
            Display99InsteadOf100 = model.Display99InsteadOf100;
            MaxValueToDisplayOneDecimal = model.MaxValueToDisplayOneDecimal;
            MaxOppsToShowOpps = model.MaxOppsToShowOpps;
            IsOpportunitiesInScopes = model.IsOpportunitiesInScopes;
            OppsFontSize = model.OppsFontSize;
            OppsForegroundBrush = model.OppsForegroundBrush;
            MaxOppsToEnableStatOpacity = model.MaxOppsToEnableStatOpacity;
            StatOpacityInCaseOfSmallSample = model.StatOpacityInCaseOfSmallSample;
        }

        /// <summary>
        /// Writes every setting back into the passed model, changing it in place, and returns it. A
        /// field added to one of SetModel or GetModel must be added to the other, or its edits are
        /// lost or never shown.
        /// </summary>
        public override ConfigDataViewGeneral GetModel(ConfigDataViewGeneral model)
        {
            model.Display99InsteadOf100 = Display99InsteadOf100;
            model.MaxValueToDisplayOneDecimal = MaxValueToDisplayOneDecimal;
            model.MaxOppsToShowOpps = MaxOppsToShowOpps;
            model.IsOpportunitiesInScopes = IsOpportunitiesInScopes;
            model.OppsFontSize = OppsFontSize;
            model.OppsForegroundBrush = OppsForegroundBrush;
            model.MaxOppsToEnableStatOpacity = MaxOppsToEnableStatOpacity;
            model.StatOpacityInCaseOfSmallSample = StatOpacityInCaseOfSmallSample;
            return model;
        }

        public bool Display99InsteadOf100 { get => _display99InsteadOf100; set { _display99InsteadOf100 = value; RaisePropertyChanged(); } }

        public double MaxValueToDisplayOneDecimal { get => _maxValueToDisplayOneDecimal; set { _maxValueToDisplayOneDecimal = value; RaisePropertyChanged(); } }

        public int MaxOppsToShowOpps { get => _maxOppsToShowOpps; set { _maxOppsToShowOpps = value; RaisePropertyChanged(); } }

        public bool IsOpportunitiesInScopes { get => _isOpportunitiesInScopes; set { _isOpportunitiesInScopes = value; RaisePropertyChanged(); } }

        public double OppsFontSize { get => _oppsFontSize; set { _oppsFontSize = value; RaisePropertyChanged(); } }

        public string OppsForegroundBrush { get => _oppsForegroundBrush; set { _oppsForegroundBrush = value; RaisePropertyChanged(); } }

        /// <summary>
        /// Passed through as entered. No check here ties it to MaxOppsToShowOpps or limits its
        /// range.
        /// </summary>
        public int MaxOppsToEnableStatOpacity { get => _maxOppsToEnableStatOpacity; set { _maxOppsToEnableStatOpacity = value; RaisePropertyChanged(); } }

        public double StatOpacityInCaseOfSmallSample { get => _statOpacityInCaseOfSmallSample; set { _statOpacityInCaseOfSmallSample = value; RaisePropertyChanged(); } }
    }
}
