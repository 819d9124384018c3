using System;
using System.Windows;
using ZenreVex.Config;

namespace ZenreVex.Database
{
    /// <summary>
    /// Asks for a server and one of its databases.
    /// </summary>
    public partial class DatabaseDialogWindow
    {
        public DatabaseDialogWindow(ServerConnection serverConnection, string databaseName, bool canCreateDatabase)
        {
            InitializeComponent();
            ServerBox.Text = serverConnection.Server;
            PortBox.Text = serverConnection.Port.ToString();
            UserBox.Text = serverConnection.User;
            PasswordBox.Password = serverConnection.Password;
            DatabasesBox.IsEditable = canCreateDatabase;
            DatabasesBox.Text = databaseName;
        }

        /// <summary>
        /// Built anew from the boxes on every read. A port that does not parse as an int falls back
        /// to 5432.
        /// </summary>
        public ServerConnection ServerConnection => new ServerConnection
        {
            Server = ServerBox.Text,
            Port = int.TryParse(PortBox.Text, out int port) ? port : 5432,
            User = UserBox.Text,
            Password = PasswordBox.Password
        };

        /// <summary>
        /// When the name cannot be typed, only a picked item counts, and typed text alone gives
        /// null.
        /// </summary>
        public string DatabaseName => DatabasesBox.IsEditable ? DatabasesBox.Text : DatabasesBox.SelectedItem as string;

        private void ConnectClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Lists the databases using the boxes as they stand now. On any failure the
                // message is shown and the list stays as it was.
                DatabasesBox.ItemsSource = PgDatabaseHelper.GetDatabaseNames(ServerConnection);
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message);
            }
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // With no name this sets the result to false, which in WPF closes the dialog as
            // cancelled.
            DialogResult = !string.IsNullOrEmpty(DatabaseName);
        }
    }
}
