using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using ClientServerCommon;
using Common;
using ZenreVex.Common.Providers;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// The registration page: the licence as the licence server last answered it, and a serial key
    /// to register. Nothing here grants a licence; a subscription is only what the server's answer
    /// says.
    /// </summary>
    public class RegistrationDialogViewModel : ObservableObject
    {
        private string _serialKey = SerialKeyProvider.SerialKey?.ToString();

        public string SerialKey { get => _serialKey; set { _serialKey = value; RaisePropertyChanged(); } }

        public ICommand RegisterCommand => new RelayCommand(async () => await Register());

        /// <summary>
        /// Null when no serial key was checked or the answer can't be read yet.
        /// </summary>
        public SubscriptionInfo Subscription => LicenseProvider.SubscriptionInfo;

        /// <summary>
        /// Null when no trial was asked for or the answer can't be read yet.
        /// </summary>
        public TrialInfo Trial => LicenseProvider.TrialInfo;

        /// <summary>
        /// Keeps the key for the next starts and asks the licence server what it holds; the answer
        /// replaces the licence the program goes by.
        /// </summary>
        public async Task Register()
        {
            if (!Guid.TryParse(SerialKey?.Trim(), out Guid key))
                return;

            Directory.CreateDirectory(Path.GetDirectoryName(SerialKeyProvider.FilePath));
            File.WriteAllText(SerialKeyProvider.FilePath, key.ToString());

            var sender = Workflow.Get<EncryptedMessageSender>();
            sender.Header.SerialKey = key.ToString();
            LicenseProvider.LicenseInfoAnswer = await sender.RequestAsync(new LicenseInfoRequest());
            LicenseProvider.Decryptor = sender.Decryptor;
            RaisePropertyChanged(nameof(Subscription));
        }
    }
}
