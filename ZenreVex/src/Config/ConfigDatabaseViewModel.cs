namespace ZenreVex.Config
{
    /// <summary>
    /// Shows the database the program works with and the server it is on.
    /// </summary>
    public class ConfigDatabaseViewModel : ConfigViewModelBase<ConfigDbServer>
    {
        private string _databaseName;
        private string _server;
        private int _port;

        /// <summary>
        /// Only SetModel is overridden. These values are read from the model for display, and this
        /// class writes none of them back.
        /// </summary>
        public ConfigDatabaseViewModel(ConfigDbServer model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigDbServer model)
        {
            DatabaseName = model.DatabaseName;
            // ServerConnection is read without a null check, so the model must always carry one.
            Server = model.ServerConnection.Server;
            Port = model.ServerConnection.Port;
        }

        public string DatabaseName { get => _databaseName; set { _databaseName = value; RaisePropertyChanged(); } }

        public string Server { get => _server; set { _server = value; RaisePropertyChanged(); } }

        public int Port { get => _port; set { _port = value; RaisePropertyChanged(); } }
    }
}
