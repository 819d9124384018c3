namespace ZenreVex.DataView
{
    /// <summary>
    /// Told when a report's tournament filter is edited.
    /// </summary>
    public interface ITournamentFilterChangedObserver
    {
        void OnTournamentFilterChanged(TournamentInfoFilter filter);
    }
}
