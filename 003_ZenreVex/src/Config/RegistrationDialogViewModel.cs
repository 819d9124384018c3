using ClientServerCommon;
using Common;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// The registration page: the licence as the licence server last answered it. Nothing here
    /// grants a licence; a subscription is only what the server's answer says.
    /// </summary>
    public class RegistrationDialogViewModel : ObservableObject
    {
        /// <summary>
        /// Null when no serial key was checked or the answer can't be read yet.
        /// </summary>
        public SubscriptionInfo Subscription => LicenseProvider.LicenseInfoAnswer == null || LicenseProvider.Decryptor == null
            ? null
            : LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor);

        /// <summary>
        /// Null when no trial was asked for or the answer can't be read yet.
        /// </summary>
        public TrialInfo Trial => LicenseProvider.TrialInfoAnswer == null || LicenseProvider.Decryptor == null
            ? null
            : LicenseProvider.TrialInfoAnswer.TrialInfo(LicenseProvider.Decryptor);
    }
}
