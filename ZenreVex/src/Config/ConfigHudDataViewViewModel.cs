using ZenreVex.Hud;

namespace ZenreVex.Config
{
    /// <summary>
    /// Edits whether the HUD shows opportunities and when it shows a stat against hero.
    /// </summary>
    public class ConfigHudDataViewViewModel : ConfigViewModelBase<ConfigHudDataView>
    {
        private bool _showOpportunities;
        private bool _showAutoVsHero;
        /// <summary>
        /// The two thresholds are stored independently, and nothing here keeps one below the other.
        /// </summary>
        private int _minOppsToShowAutoVsHero;
        private int _minOppsToSubstituteByAutoVsHero;

        public ConfigHudDataViewViewModel(ConfigHudDataView model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Loads the four HUD settings. Each setter raises PropertyChanged.
        /// </summary>
        public override void SetModel(ConfigHudDataView model)
        {
            ShowOpportunities = model.ShowOpportunities;
            ShowAutoVsHero = model.ShowAutoVsHero;
            MinOppsToShowAutoVsHero = model.MinOppsToShowAutoVsHero;
            MinOppsToSubstituteByAutoVsHero = model.MinOppsToSubstituteByAutoVsHero;
        }

        /// <summary>
        /// Copies the edits into the passed model in place and returns that same instance.
        /// </summary>
        public override ConfigHudDataView GetModel(ConfigHudDataView model)
        {
            model.ShowOpportunities = ShowOpportunities;
            model.ShowAutoVsHero = ShowAutoVsHero;
            model.MinOppsToShowAutoVsHero = MinOppsToShowAutoVsHero;
            model.MinOppsToSubstituteByAutoVsHero = MinOppsToSubstituteByAutoVsHero;
            return model;
        }

        public bool ShowOpportunities { get => _showOpportunities; set { _showOpportunities = value; RaisePropertyChanged(); } }

        public bool ShowAutoVsHero { get => _showAutoVsHero; set { _showAutoVsHero = value; RaisePropertyChanged(); } }

        public int MinOppsToShowAutoVsHero { get => _minOppsToShowAutoVsHero; set { _minOppsToShowAutoVsHero = value; RaisePropertyChanged(); } }

        public int MinOppsToSubstituteByAutoVsHero { get => _minOppsToSubstituteByAutoVsHero; set { _minOppsToSubstituteByAutoVsHero = value; RaisePropertyChanged(); } }
    }
}
