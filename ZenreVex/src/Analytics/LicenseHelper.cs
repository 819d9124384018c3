using ZenreVex.Model;

namespace ZenreVex.Analytics
{
    /// <summary>
    /// Answers whether the licence turns a feature on, from the licence server's stored answers
    /// only: a feature is on while the trial is active, or while the subscription is active and
    /// has not ended. With no answer (or no key to read it) every feature is off.
    /// </summary>
    public static class LicenseHelper
    {
        public static bool IsFeatureEnabled(Feature feature)
        {
            return LicenseProvider.TrialInfo?.IsActive == true || LicenseProvider.IsActiveAndUnexpired(LicenseProvider.SubscriptionInfo);
        }
    }
}
