using ZenreVex.Poker;

namespace ZenreVex.Config
{
    /// <summary>
    /// Edits the main currency and the rates other currencies are converted to dollars at.
    /// </summary>
    public class ConfigCurrenciesViewModel : ConfigViewModelBase<ConfigCurrencies>
    {
        private Currencies _mainCurrency;
        private double _euroToUsdRatio;
        private double _pountToUsdRatio;

        /// <summary>
        /// When setModel is true, the base constructor is expected to call SetModel so the view
        /// opens on the model's values.
        /// </summary>
        public ConfigCurrenciesViewModel(ConfigCurrencies model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Copies each setting into this view model; every setter raises PropertyChanged, so bound
        /// controls refresh.
        /// </summary>
        public override void SetModel(ConfigCurrencies model)
        {
            MainCurrency = model.MainCurrency;
            EuroToUsdRatio = model.EuroToUsdRatio;
            PountToUsdRatio = model.PountToUsdRatio;
        }

        /// <summary>
        /// Writes the edits into the given model and returns that same instance, not a copy.
        /// </summary>
        public override ConfigCurrencies GetModel(ConfigCurrencies model)
        {
            model.MainCurrency = MainCurrency;
            model.EuroToUsdRatio = EuroToUsdRatio;
            model.PountToUsdRatio = PountToUsdRatio;
            return model;
        }

        public Currencies MainCurrency { get => _mainCurrency; set { _mainCurrency = value; RaisePropertyChanged(); } }

        public double EuroToUsdRatio { get => _euroToUsdRatio; set { _euroToUsdRatio = value; RaisePropertyChanged(); } }

        public double PountToUsdRatio { get => _pountToUsdRatio; set { _pountToUsdRatio = value; RaisePropertyChanged(); } }
    }
}
