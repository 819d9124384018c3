/*
 * Runs a worker that pulls items from an enumerator and handles them one at a time on the calling
 * thread until the items run out or a stop is requested. Start blocks for the whole run. When the
 * run ends, the worker reports either a stop or a completion, never both. The observer property
 * also sets the base WorkerObserver, so one object receives both the base and the item-level
 * callbacks.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ZenreVex.Import
{
    public abstract class EnumerationWorker<T> : Worker
    {
        private IEnumerationWorkerObserver<T> enumerationWorkerObserver;
        private IEnumerator<T> enumerator;
        public IEnumerationWorkerObserver<T> EnumerationWorkerObserver
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return enumerationWorkerObserver; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                enumerationWorkerObserver = value;
                // The same object is stored as the base observer, so the base lifecycle callbacks
                // also reach it.
                WorkerObserver = value;
            }
        }

        public IEnumerator<T> Enumerator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return enumerator; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { enumerator = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnumerationWorker(IEnumerator<T> enumerator)
        {
            Enumerator = enumerator;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            lock (LockObject)
            {
                // Returns without error if a stop is still pending, unlike the base Start, which
                // throws in that case.
                if (IsStopping)
                    return;

                // notify about starting to work
                if (EnumerationWorkerObserver != null)
                    EnumerationWorkerObserver.OnPreviewStarted();

                base.Start();
            }

            T firstElement = default(T);
            
            while (!StopRequested)
            {
                // MoveNext and Current are read as a pair under a lock on the enumerator, so other
                // workers that share it cannot move it in between.
                lock (Enumerator)
                {
                    if (!Enumerator.MoveNext())
                        break;

                    firstElement = Enumerator.Current;
                }
                // Handling happens outside the lock, so slow items do not block other readers of
                // the enumerator.
                Handle(firstElement);
                OnItemHandled(firstElement);
            }

            if (StopRequested)
            {
                // The request is cleared before OnStopped, and IsStopping only after it, so
                // observers still see the worker as stopping while they are notified.
                StopRequested = false;
                OnStopped();
                IsStopping = false;
            }
            else OnCompleted();
        }

        public abstract void Handle(T item);

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnItemHandled(T item)
        {
            if (EnumerationWorkerObserver != null)
                EnumerationWorkerObserver.OnItemHandled(item);
        }
    }
}
