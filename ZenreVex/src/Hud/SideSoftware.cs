namespace ZenreVex.Hud
{
    /// <summary>
    /// The programs that send the HUD table and hand events.
    /// </summary>
    public enum SideSoftware
    {
        StarsHelper,
        SessionLord,
        StarsCaption,
        PacificCaption,
        PacificCaption2,
        IPokerTools,
        PartyCaption,
        WPNTools,
        MPNTools,
        FullTiltCaption,
        ActiveProc,
        ActiveProc2,
        DotaBR,
        IPoker3BigBlind,
        PartyPokerPhotoImporter,
        BsPhotoImporter,
        Pt,
        Pt4,
        Pt4Universal,
        DynamicHandHistory
    }
}
