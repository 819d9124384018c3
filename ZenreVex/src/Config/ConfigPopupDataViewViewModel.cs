using ZenreVex.DataView;

namespace ZenreVex.Config
{
    /// <summary>
    /// Edits when the popups show a stat against hero in place of, or beside, the stat itself.
    /// </summary>
    public class ConfigPopupDataViewViewModel : ConfigViewModelBase<ConfigPopupDataView>
    {
        private bool _showAutoVsHero;
        private int _minOppsToShowAutoVsHero;
        /// <summary>
        /// Independent of MinOppsToShowAutoVsHero; no ordering between the two thresholds is
        /// enforced here.
        /// </summary>
        private int _minOppsToSubstituteByAutoVsHero;

        public ConfigPopupDataViewViewModel(ConfigPopupDataView model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Loads the popup settings. Each setter raises PropertyChanged.
        /// </summary>
        public override void SetModel(ConfigPopupDataView model)
        {
            ShowAutoVsHero = model.ShowAutoVsHero;
            MinOppsToShowAutoVsHero = model.MinOppsToShowAutoVsHero;
            MinOppsToSubstituteByAutoVsHero = model.MinOppsToSubstituteByAutoVsHero;
        }

        /// <summary>
        /// Copies the edits into the passed model in place and returns that same instance.
        /// </summary>
        public override ConfigPopupDataView GetModel(ConfigPopupDataView model)
        {
            model.ShowAutoVsHero = ShowAutoVsHero;
            model.MinOppsToShowAutoVsHero = MinOppsToShowAutoVsHero;
            model.MinOppsToSubstituteByAutoVsHero = MinOppsToSubstituteByAutoVsHero;
            return model;
        }

        public bool ShowAutoVsHero { get => _showAutoVsHero; set { _showAutoVsHero = value; RaisePropertyChanged(); } }

        public int MinOppsToShowAutoVsHero { get => _minOppsToShowAutoVsHero; set { _minOppsToShowAutoVsHero = value; RaisePropertyChanged(); } }

        public int MinOppsToSubstituteByAutoVsHero { get => _minOppsToSubstituteByAutoVsHero; set { _minOppsToSubstituteByAutoVsHero = value; RaisePropertyChanged(); } }
    }
}
