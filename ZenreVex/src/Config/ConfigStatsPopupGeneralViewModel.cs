using ZenreVex.DataView;

namespace ZenreVex.Config
{
    /// <summary>
    /// Edits how stat popups open: on click or on hover, and the hover delays.
    /// </summary>
    public class ConfigStatsPopupGeneralViewModel : ConfigViewModelBase<ConfigStatsPopupGeneral>
    {
        private bool _openAssignedPopupOnMouseClick;
        private bool _hideDefaultPopupIfAssigned;
        /// <summary>
        /// Milliseconds, passed through as entered with no range check here.
        /// </summary>
        private int _hudHoverDelayMs;
        private int _popupHoverDelayMs;

        public ConfigStatsPopupGeneralViewModel(ConfigStatsPopupGeneral model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Loads the popup-opening settings. Each setter raises PropertyChanged.
        /// </summary>
        public override void SetModel(ConfigStatsPopupGeneral model)
        {
            OpenAssignedPopupOnMouseClick = model.OpenAssignedPopupOnMouseClick;
            HideDefaultPopupIfAssigned = model.HideDefaultPopupIfAssigned;
            HudHoverDelayMs = model.HudHoverDelayMs;
            PopupHoverDelayMs = model.PopupHoverDelayMs;
        }

        /// <summary>
        /// Writes the edits into the passed model in place and returns that same instance.
        /// </summary>
        public override ConfigStatsPopupGeneral GetModel(ConfigStatsPopupGeneral model)
        {
            model.OpenAssignedPopupOnMouseClick = OpenAssignedPopupOnMouseClick;
            model.HideDefaultPopupIfAssigned = HideDefaultPopupIfAssigned;
            model.HudHoverDelayMs = HudHoverDelayMs;
            model.PopupHoverDelayMs = PopupHoverDelayMs;
            return model;
        }

        public bool OpenAssignedPopupOnMouseClick { get => _openAssignedPopupOnMouseClick; set { _openAssignedPopupOnMouseClick = value; RaisePropertyChanged(); } }

        public bool HideDefaultPopupIfAssigned { get => _hideDefaultPopupIfAssigned; set { _hideDefaultPopupIfAssigned = value; RaisePropertyChanged(); } }

        public int HudHoverDelayMs { get => _hudHoverDelayMs; set { _hudHoverDelayMs = value; RaisePropertyChanged(); } }

        public int PopupHoverDelayMs { get => _popupHoverDelayMs; set { _popupHoverDelayMs = value; RaisePropertyChanged(); } }
    }
}
