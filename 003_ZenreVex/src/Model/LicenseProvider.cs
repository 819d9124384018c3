using System.Collections.Generic;

namespace ZenreVex.Model
{
    public static class LicenseProvider
    {
        /// <summary>
        /// Ids of the packs the licence server granted to the user. Nothing fills it yet, since no
        /// licence answer is read at this stage, so no pack counts as purchased.
        /// </summary>
        private static readonly HashSet<string> _purchasedPacksIds = new HashSet<string>();

        public static bool IsPackPurchased(string packId)
        {
            return packId != null && _purchasedPacksIds.Contains(packId);
        }
    }
}
