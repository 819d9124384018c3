/*
 * Tracks the progress of one stats-building worker. Callbacks count handled hands and failed hands
 * with atomic increments, and set or clear the IsWorking, IsStopping and IsSavingPlayers flags.
 * Start, preview-stop, stop and completion are also passed on to the shared Controller with this
 * observer as the argument. SavingPlayersClock times the span from OnPreviewSavePlayersCache to
 * OnPlayersCacheSaved, and the elapsed seconds are logged. Controller and SavingPlayersClock must
 * be assigned before the callbacks that use them run.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using Common;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Import
{
    public class BuildStatsWorkerPararrelObserver : IBuildStatsWorkerObserver
    {
        /// <summary>
        /// Written by several threads at once, so it is only ever changed through Interlocked.
        /// </summary>
        public int HandsProcessedCount;
        public bool IsSavingPlayers;
        public bool IsStopping;

        private BuildStatsWorkerObserversController controller;
        public bool IsWorking;

        public int ErrorsCount;
        public BuildStatsWorkerObserversController Controller
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return controller; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { controller = value; }
        }

        /// <summary>
        /// Restarted, not started, so each save is timed from zero, never added to an earlier save.
        /// </summary>
        public System.Diagnostics.Stopwatch SavingPlayersClock;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnItemHandled(Hand item)
        {
            // Interlocked increment, so several worker threads can report through this observer at once.
            Interlocked.Increment(ref HandsProcessedCount);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPreviewStarted()
        {
            IsWorking = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnStarted()
        {
            Controller.OnBswStarted(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPreviewStopped()
        {
            // The flag is set before the controller is told, so the controller already sees this
            // observer as stopping.
            IsStopping = true;
            Controller.OnBswPreviewStop(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnStopped()
        {
            // A stop and a completion both end with both flags cleared, so the observer reads as
            // idle afterwards.
            IsStopping = false;
            IsWorking = false;
            Controller.OnBswStopped(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCompleted()
        {
            IsStopping = false;
            IsWorking = false;

            Controller.OnBswCompleted(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPreviewSavePlayersCache()
        {
            IsSavingPlayers = true;
            SavingPlayersClock.Restart();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayersCacheSaved()
        {
            IsSavingPlayers = false;
            SavingPlayersClock.Stop();
            // Logs the time of the last save only, in seconds, because the clock was restarted
            // when the save began.
            Logger.Main.WatchDouble("SavinglayersCacheParallelTime", SavingPlayersClock.Elapsed.TotalSeconds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnErrorInHand(Hand hand)
        {
            Interlocked.Increment(ref ErrorsCount);
        }
    }
}
