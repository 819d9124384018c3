using System;
using Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Properties;

namespace ZenreVex.Import
{
    /// <summary>
    /// Progress of a statistics build as a whole, however many workers build: the controller of
    /// the workers tells it when the build starts, is asked to stop and ends; the workers tell it
    /// of every built hand.
    /// </summary>
    public class BuildStatsWorkerObserver : ProgressObserver, IWorkerObserver, IDisposable
    {
        /// <summary>
        /// Raised once, on the thread that built the first hand.
        /// </summary>
        public event Action FirstItemHandled;

        public int HandsCountToImport { get; set; }

        public override double ProgressPercents
        {
            get { return HandsCountToImport > 0 ? Math.Min(100, HandsProcessedCount * 100.0 / HandsCountToImport) : (IsCompleted ? 100 : 0); }
        }

        /// <summary>
        /// E.g. "1200/12000 hands, 400 hands/s".
        /// </summary>
        public override string ProgressDetails
        {
            get { return $"{HandsProcessedCount}/{HandsCountToImport} {MainWindow.Hands}, {Speed.Rounded(0)} {MainWindow.HandsPerSecond}"; }
        }

        /// <summary>
        /// The workers finish the hands they hold before they stop, so the view says it is
        /// stopping meanwhile.
        /// </summary>
        public void OnPreviewStopped()
        {
            PerformingProgresslessOperation = true;
            CurrentOperationDescription = MainWindow.Stopping;
            OnOperationChanged();
        }

        public void OnItemHandled(Hand hand)
        {
            if (IncrementHandsProcessedCount() == 1)
                FirstItemHandled?.Invoke();
        }

        /// <summary>
        /// A build that ended without telling, by an exception, counts as stopped.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (IsWorking)
                OnStopped();
        }
    }
}
