namespace ZenreVex.Config
{
    /// <summary>
    /// Edits the language the program is shown in.
    /// </summary>
    public class ConfigLanguagesViewModel : ConfigViewModelBase<ConfigLanguage>
    {
        private Language _language;

        public ConfigLanguagesViewModel(ConfigLanguage model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        /// <summary>
        /// Loads the one setting; the setter raises PropertyChanged.
        /// </summary>
        public override void SetModel(ConfigLanguage model)
        {
            Language = model.Language;
        }

        /// <summary>
        /// Writes the chosen language into the passed model and returns it.
        /// </summary>
        public override ConfigLanguage GetModel(ConfigLanguage model)
        {
            model.Language = Language;
            return model;
        }

        public Language Language { get => _language; set { _language = value; RaisePropertyChanged(); } }
    }
}
