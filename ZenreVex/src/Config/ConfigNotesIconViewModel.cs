/*
 * Copies the notes icon settings between a ConfigNotesIcon model and two bindable properties: a
 * show-only-with-showdown flag and a minimum pot size in big blinds. Both values pass through
 * unchanged in each direction.
 */
namespace ZenreVex.Config
{
    public class ConfigNotesIconViewModel : ConfigViewModelBase<ConfigNotesIcon>
    {
        private bool _toShowOnlyWithShowdown;
        private double _minPotSizeToShowInBB;

        public ConfigNotesIconViewModel(ConfigNotesIcon model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigNotesIcon model)
        {
            ToShowOnlyWithShowdown = model.ToShowOnlyWithShowdown;
            MinPotSizeToShowInBB = model.MinPotSizeToShowInBB;
        }

        /// <summary>
        /// Writes onto the given instance and returns that same instance rather than a copy.
        /// </summary>
        public override ConfigNotesIcon GetModel(ConfigNotesIcon model)
        {
            model.ToShowOnlyWithShowdown = ToShowOnlyWithShowdown;
            model.MinPotSizeToShowInBB = MinPotSizeToShowInBB;

            return model;
        }

        public bool ToShowOnlyWithShowdown
        {
            get { return _toShowOnlyWithShowdown; }
            set
            {
                _toShowOnlyWithShowdown = value;
                RaisePropertyChanged("ToShowOnlyWithShowdown");
            }
        }

        /// <summary>
        /// There is no range check in either direction, so zero or negative sizes reach the model
        /// exactly as entered.
        /// </summary>
        public double MinPotSizeToShowInBB
        {
            get { return _minPotSizeToShowInBB; }
            set
            {
                _minPotSizeToShowInBB = value;
                RaisePropertyChanged("MinPotSizeToShowInBB");
            }
        }
    }
}
