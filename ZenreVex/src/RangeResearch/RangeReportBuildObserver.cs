using System.Threading;
using ZenreVex.Import;

namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// The progress of a range report build: the players looked at out of all the players, the
    /// players loaded into the report, then the saving of the result. The build ends once the
    /// result is saved.
    /// </summary>
    public class RangeReportBuildObserver : ProgressObserver
    {
        private readonly int _playersCount;
        private int _playersProcessedWhileFinding;
        private int _loadedPlayers;

        public RangeReportBuildObserver(int playersCount)
        {
            _playersCount = playersCount;
        }

        public int PlayersProcessedWhileFinding => _playersProcessedWhileFinding;

        public int LoadedPlayers => _loadedPlayers;

        /// <summary>
        /// Players looked at out of the count given at the start; 100 when there were none.
        /// </summary>
        public override double ProgressPercents => _playersCount == 0 ? 100 : 100.0 * PlayersProcessedWhileFinding / _playersCount;

        public override string ProgressDetails => $"{LoadedPlayers}/{PlayersProcessedWhileFinding} {Properties.RangeResearch.PlayersFound}";

        public void OnPlayerProcessed()
        {
            Interlocked.Increment(ref _playersProcessedWhileFinding);
        }

        public void OnPlayerLoaded()
        {
            Interlocked.Increment(ref _loadedPlayers);
        }

        public void OnSavingStarted()
        {
            PerformingProgresslessOperation = true;
            CurrentOperationDescription = Properties.RangeResearch.SavingReport;
            OnOperationChanged();
        }

        public void OnSavingCompleted()
        {
            PerformingProgresslessOperation = false;
            OnCompleted();
            OnOperationChanged();
        }
    }
}
