/*
 * Base class for a stoppable worker. Stop only raises flags under LockObject. Subclasses poll
 * StopRequested and report the end through OnStopped or OnCompleted. Each On method first raises
 * its event and then calls the observer. Start clears any earlier stop request and throws while a
 * stop is still pending.
 */
using System;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Import
{
    public abstract class Worker
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Start()
        {
            lock (LockObject)
            {
                // The observer gets the preview before the stopping check, so it is notified even
                // when Start then throws.
                if (WorkerObserver != null)
                    WorkerObserver.OnPreviewStarted();

                if (IsStopping)
                    throw new InvalidOperationException("Tying to start EnumerationWorker while it is stopping");
                // Clears a request left over from an earlier run, so the new run does not end at
                // once.
                StopRequested = false;

                OnStarted();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Stop()
        {
            lock (LockObject)
            {
                if (WorkerObserver != null)
                    WorkerObserver.OnPreviewStopped();

                // Only flags are set here. The worker ends later, when its loop next checks
                // StopRequested.
                IsStopping = true;

                StopRequested = true;
            }
        }

        protected bool StopRequested
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return stopRequested; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { stopRequested = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnStarted()
        {
            if (Started != null)
                Started.Invoke(this);

            if (WorkerObserver != null)
                WorkerObserver.OnStarted();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnCompleted()
        {
            if (Completed != null)
                Completed.Invoke(this);

            if (WorkerObserver != null)
                WorkerObserver.OnCompleted();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnStopped()
        {
            if (Stopped != null)
                Stopped.Invoke(this);

            if (WorkerObserver != null)
                WorkerObserver.OnStopped();
        }

        public IWorkerObserver WorkerObserver;

        /// <summary>
        /// Each event starts with an empty handler, so raising it works even without subscribers.
        /// </summary>
        public event Action<Worker> Started = delegate { };
        public event Action<Worker> Stopped = delegate { };
        public event Action<Worker> Completed = delegate { };

        private bool stopRequested;
        public bool IsStopping;
        /// <summary>
        /// Guards Start and Stop against each other. It has to be assigned before either is called.
        /// </summary>
        protected object LockObject;
    }
}
