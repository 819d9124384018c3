namespace ZenreVex.Config
{
    /// <summary>
    /// Edits which parts of the program write their own logs.
    /// </summary>
    public class ConfigLogginViewModel : ConfigViewModelBase<ConfigLogging>
    {
        private bool _enableHudLogging;
        private bool _enableAutoImportLogging;
        private bool _enableDatabaseLogging;

        public ConfigLogginViewModel(ConfigLogging model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Loads the three logging switches. Each setter raises PropertyChanged, so bound check
        /// boxes update.
        /// </summary>
        public override void SetModel(ConfigLogging model)
        {
            EnableHudLogging = model.EnableHudLogging;
            EnableAutoImportLogging = model.EnableAutoImportLogging;
            EnableDatabaseLogging = model.EnableDatabaseLogging;
        }

        /// <summary>
        /// Writes the switches into the passed model in place and returns that same instance for
        /// the caller to save.
        /// </summary>
        public override ConfigLogging GetModel(ConfigLogging model)
        {
            model.EnableHudLogging = EnableHudLogging;
            model.EnableAutoImportLogging = EnableAutoImportLogging;
            model.EnableDatabaseLogging = EnableDatabaseLogging;
            return model;
        }

        public bool EnableHudLogging { get => _enableHudLogging; set { _enableHudLogging = value; RaisePropertyChanged(); } }

        public bool EnableAutoImportLogging { get => _enableAutoImportLogging; set { _enableAutoImportLogging = value; RaisePropertyChanged(); } }

        public bool EnableDatabaseLogging { get => _enableDatabaseLogging; set { _enableDatabaseLogging = value; RaisePropertyChanged(); } }
    }
}
