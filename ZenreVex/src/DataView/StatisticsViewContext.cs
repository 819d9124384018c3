using System.Collections.Generic;
using ZenreVex.Hud;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Where a statistics view is shown from, which the view takes into account.
    /// </summary>
    public class StatisticsViewContext
    {
        public bool IsOpenedFromPlayersList;

        public bool IsHud;
        /// <summary>A popup that a stat page item of a HUD holds.</summary>
        public bool IsInnerPopup;
        public bool IsReplayer;
        public bool IsMainPopup;
        public bool IsStatsPopup;
        public bool IsRangeResearchReport;
        /// <summary>Only the first two colour ranges apply and board or hole card stats are hidden.</summary>
        public bool IsRestrictionsApllied;
        /// <summary>The statistics shown are the hero's own.</summary>
        public bool IsHerosStatisticsMode;
        public string HeroName;
        public List<NoteGroup> NoteGroups;
        public PopupProfile PopupProfile;
        /// <summary>The table a HUD is shown on.</summary>
        public TableHudManager TableHudManager;

        public bool IsPackPurchased(string packId)
        {
            return LicenseProvider.IsPackPurchased(packId);
        }

        public StatisticsViewContext Clone()
        {
            return (StatisticsViewContext)MemberwiseClone();
        }
    }
}
