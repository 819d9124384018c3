using System;
using System.Diagnostics;
using System.Threading;

namespace ZenreVex.Import
{
    /// <summary>
    /// The progress of one import or build as ProgressViewModel shows it: whether it runs, the
    /// hands handled so far, the time it took and what it is doing. Worker threads report into
    /// it; the view reads it.
    /// </summary>
    public abstract class ProgressObserver
    {
        private readonly Stopwatch _clock = new Stopwatch();
        private int _handsProcessedCount;

        public int HandsProcessedCount => _handsProcessedCount;

        public bool IsWorking { get; private set; }

        public bool IsCompleted { get; private set; }

        /// <summary>
        /// The current step has no measurable progress, so only its description is shown.
        /// </summary>
        public bool PerformingProgresslessOperation { get; set; }

        public string CurrentOperationDescription { get; set; }

        /// <summary>
        /// Counted from OnStarted, so the preparing steps before it are left out.
        /// </summary>
        public TimeSpan ElapsedTime => _clock.Elapsed;

        /// <summary>
        /// Hands per second since the start.
        /// </summary>
        public double Speed => ElapsedTime.TotalSeconds > 0 ? HandsProcessedCount / ElapsedTime.TotalSeconds : 0;

        public abstract double ProgressPercents { get; }

        public abstract string ProgressDetails { get; }

        /// <summary>
        /// Raised by OnOperationChanged, when the step and its description change.
        /// </summary>
        public event Action OperationChanged;

        public void OnOperationChanged()
        {
            OperationChanged?.Invoke();
        }

        public virtual void OnPreviewStarted()
        {
            IsCompleted = false;
            IsWorking = true;
        }

        public virtual void OnStarted()
        {
            _clock.Restart();
        }

        public virtual void OnCompleted()
        {
            _clock.Stop();
            IsCompleted = true;
            IsWorking = false;
        }

        public virtual void OnStopped()
        {
            _clock.Stop();
            IsWorking = false;
        }

        /// <summary>
        /// Safe to call from several threads at once.
        /// </summary>
        protected int IncrementHandsProcessedCount()
        {
            return Interlocked.Increment(ref _handsProcessedCount);
        }
    }
}
