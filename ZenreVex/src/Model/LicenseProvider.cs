using System;
using System.Collections.Generic;
using ClientServerCommon;
using Common;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Model
{
    public static class LicenseProvider
    {
        /// <summary>
        /// Ids of the packs the licence server granted to the user. The licence answer carries no
        /// packs, so nothing fills it and no pack counts as purchased.
        /// </summary>
        private static readonly HashSet<string> _purchasedPacksIds = new HashSet<string>();

        /// <summary>
        /// The licence server's answer to the trial request; null until it has answered.
        /// </summary>
        public static TrialInfoAnswer TrialInfoAnswer;

        /// <summary>
        /// The licence server's answer to the licence request of a serial key; null until it has
        /// answered.
        /// </summary>
        public static LicenseInfoAnswer LicenseInfoAnswer;

        /// <summary>
        /// Decrypts the answers: the session key of the connection that received them, which the
        /// loader stores with them; null until then.
        /// </summary>
        public static Decryptor Decryptor;

        /// <summary>
        /// The trial as the server's answer says; null with no answer or no key to read it.
        /// </summary>
        public static TrialInfo TrialInfo => Decryptor == null ? null : TrialInfoAnswer?.TrialInfo(Decryptor);

        /// <summary>
        /// The subscription as the server's answer says; null with no answer or no key to read it.
        /// </summary>
        public static SubscriptionInfo SubscriptionInfo => Decryptor == null ? null : LicenseInfoAnswer?.SubscriptionInfo(Decryptor);

        public static bool IsActiveAndUnexpired(SubscriptionInfo subscriptionInfo)
        {
            return subscriptionInfo != null && subscriptionInfo.IsActive && subscriptionInfo.DateEnds > DateTime.Now;
        }

        public static bool IsPackPurchased(string packId)
        {
            return packId != null && _purchasedPacksIds.Contains(packId);
        }

        /// <summary>
        /// Whether the licence covers the hand. An active trial covers every hand. Without an
        /// active, unexpired subscription only the free stakes count: tournaments up to a $13
        /// buy-in, limit big blinds up to 2.00 and no-limit big blinds up to 0.25; with one, the
        /// subscription's own maximums. Amounts are compared in cents.
        /// </summary>
        public static bool Hits(Hand hand, TrialInfo trialInfo, SubscriptionInfo subscriptionInfo)
        {
            if (trialInfo?.IsActive == true)
                return true;

            if (!IsActiveAndUnexpired(subscriptionInfo))
            {
                return !(hand.IsTourney && hand.TournamentInfo.BuyIn * 100 > 1300 ||
                         !hand.IsTourney && hand.IsLimit && hand.BBAmount * 100 > 200 ||
                         !hand.IsTourney && !hand.IsLimit && hand.BBAmount * 100 > 25);
            }

            return !(hand.IsTourney && hand.TournamentInfo.BuyIn * 100 > subscriptionInfo.MaxBuyIn ||
                     !hand.IsTourney && hand.IsLimit && hand.BBAmount * 100 > subscriptionInfo.LimCashMaxBb ||
                     !hand.IsTourney && !hand.IsLimit && hand.BBAmount * 100 > subscriptionInfo.NlCashMaxBb);
        }
    }
}
