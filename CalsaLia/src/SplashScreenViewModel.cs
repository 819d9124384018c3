using Common;
using ZenreVex;

namespace CalsaLia
{
    /// <summary>
    /// What the splash screen shows while the program starts: the step under way, and a line while
    /// the licence server is out of reach.
    /// </summary>
    public class SplashScreenViewModel : ObservableObject, ILoadStatusObserver
    {
        private string _status;
        private string _connectionStatus;

        public string Status
        {
            get { return _status; }
            set { _status = value; RaisePropertyChanged(); }
        }

        public string ConnectionStatus
        {
            get { return _connectionStatus; }
            set { _connectionStatus = value; RaisePropertyChanged(); }
        }

        public void OnStatusChanged(string status)
        {
            Status = status;
        }

        public void OnConnectionLost()
        {
            ConnectionStatus = ZenreVex.Properties.MainWindow.ConnectingToLicenseServer;
        }

        public void OnReconnected()
        {
            ConnectionStatus = null;
        }
    }
}
