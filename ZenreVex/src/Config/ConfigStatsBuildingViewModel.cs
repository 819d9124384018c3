/*
 * Exposes the single AutoHeroIsFishOr1RegLeft flag of a ConfigStatsBuilding model as a bindable
 * property. SetModel reads the flag in, and GetModel writes it back onto the passed model and
 * returns that model.
 */
namespace ZenreVex.Config
{
    public class ConfigStatsBuildingViewModel : ConfigViewModelBase<ConfigStatsBuilding>
    {
        private bool _autoHeroIsFishOr1RegLeft;

        public ConfigStatsBuildingViewModel(ConfigStatsBuilding model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigStatsBuilding model)
        {
            AutoHeroIsFishOr1RegLeft = model.AutoHeroIsFishOr1RegLeft;
        }

        public override ConfigStatsBuilding GetModel(ConfigStatsBuilding model)
        {
            model.AutoHeroIsFishOr1RegLeft = AutoHeroIsFishOr1RegLeft;

            return model;
        }

        /// <summary>
        /// The setter raises a change notification on every assignment, even when the value is the
        /// same.
        /// </summary>
        public bool AutoHeroIsFishOr1RegLeft
        {
            get { return _autoHeroIsFishOr1RegLeft; }
            set
            {
                _autoHeroIsFishOr1RegLeft = value;
                RaisePropertyChanged("AutoHeroIsFishOr1RegLeft");
            }
        }
    }
}
