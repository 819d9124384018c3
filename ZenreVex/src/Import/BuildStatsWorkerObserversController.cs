using System.Collections.Generic;

namespace ZenreVex.Import
{
    /// <summary>
    /// Joins the observers of the workers that build at the same time into one build for the
    /// observer of the whole: it starts with the first worker, is stopping from the first stop
    /// request, and ends when the last worker has stopped or completed, as stopped if any
    /// stop was asked for.
    /// </summary>
    public class BuildStatsWorkerObserversController
    {
        private readonly IWorkerObserver _observer;
        private readonly List<BuildStatsWorkerPararrelObserver> _observers = new List<BuildStatsWorkerPararrelObserver>();
        private readonly object _lockObject = new object();
        private int _startedCount;
        private int _finishedCount;
        private bool _isStopRequested;

        public BuildStatsWorkerObserversController(IWorkerObserver observer)
        {
            _observer = observer;
        }

        /// <summary>
        /// Every worker's observer is added before any worker starts, so the end is known by
        /// count.
        /// </summary>
        public void Add(BuildStatsWorkerPararrelObserver observer)
        {
            observer.Controller = this;
            _observers.Add(observer);
        }

        public void OnBswStarted(BuildStatsWorkerPararrelObserver observer)
        {
            lock (_lockObject)
            {
                if (++_startedCount == 1)
                    _observer.OnStarted();
            }
        }

        public void OnBswPreviewStop(BuildStatsWorkerPararrelObserver observer)
        {
            lock (_lockObject)
            {
                if (_isStopRequested) return;
                _isStopRequested = true;
                _observer.OnPreviewStopped();
            }
        }

        public void OnBswStopped(BuildStatsWorkerPararrelObserver observer)
        {
            OnBswFinished();
        }

        public void OnBswCompleted(BuildStatsWorkerPararrelObserver observer)
        {
            OnBswFinished();
        }

        private void OnBswFinished()
        {
            lock (_lockObject)
            {
                if (++_finishedCount < _observers.Count) return;

                if (_isStopRequested)
                    _observer.OnStopped();
                else
                    _observer.OnCompleted();
            }
        }
    }
}
