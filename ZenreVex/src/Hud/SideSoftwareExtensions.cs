namespace ZenreVex.Hud
{
    public static class SideSoftwareExtensions
    {
        /// <summary>
        /// Caption software sends the table's window handle in hex, amounts in cents and the hero's
        /// name in the StartHand message.
        /// </summary>
        public static bool IsCaption(this SideSoftware sideSoftware)
        {
            // Every caption software must be listed here, or its messages are not treated as
            // caption ones.
            switch (sideSoftware)
            {
                case SideSoftware.StarsCaption:
                case SideSoftware.PacificCaption:
                case SideSoftware.PacificCaption2:
                case SideSoftware.PartyCaption:
                case SideSoftware.FullTiltCaption:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The short name the logs give the side software, e.g. "SH" for StarsHelper.
        /// </summary>
        public static string ToAbbr(this SideSoftware sideSoftware)
        {
            // Changing an abbreviation changes what the logs show. Values not listed fall back to
            // the enum name, so a new value still gets a readable tag.
            switch (sideSoftware)
            {
                case SideSoftware.StarsHelper: return "SH";
                case SideSoftware.SessionLord: return "SL";
                case SideSoftware.StarsCaption: return "SC";
                case SideSoftware.PacificCaption: return "PC";
                case SideSoftware.PacificCaption2: return "PC2";
                case SideSoftware.IPokerTools: return "IPT";
                case SideSoftware.PartyCaption: return "PPC";
                case SideSoftware.WPNTools: return "WPN";
                case SideSoftware.MPNTools: return "MPN";
                case SideSoftware.FullTiltCaption: return "FTC";
                case SideSoftware.ActiveProc: return "AP";
                case SideSoftware.ActiveProc2: return "AP2";
                case SideSoftware.DotaBR: return "DBR";
                case SideSoftware.IPoker3BigBlind: return "IP3BB";
                case SideSoftware.PartyPokerPhotoImporter: return "PPPI";
                case SideSoftware.BsPhotoImporter: return "BSPI";
                case SideSoftware.Pt: return "PT";
                case SideSoftware.Pt4: return "PT4";
                case SideSoftware.Pt4Universal: return "PT4U";
                case SideSoftware.DynamicHandHistory: return "DHH";
                default: return sideSoftware.ToString();
            }
        }
    }
}
