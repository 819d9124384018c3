namespace ZenreVex.Hud
{
    /// <summary>
    /// Where the hand a HUD shows comes from: side software messages, the replayer, or the
    /// auto-import of hand history files.
    /// </summary>
    public enum HandSources
    {
        Dynamic,
        Replayer,
        AutoImport
    }
}
