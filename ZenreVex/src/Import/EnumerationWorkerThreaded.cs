/*
 * Runs the enumeration on threadsCount tasks that share one enumerator. Start returns once every
 * task has been launched, without waiting for the items. Each task finishes when the enumerator
 * runs out or a stop is requested. A continuation removes it from the list, and the last task to
 * finish reports either the stop or the completion. This Start replaces the base one entirely, so
 * it does not clear StopRequested.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace ZenreVex.Import
{
    public abstract class EnumerationWorkerThreaded<T> : EnumerationWorker<T>
    {
        private readonly int threadsCount;
        private List<Task> tasks;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected EnumerationWorkerThreaded(IEnumerator<T> enumerator, int threadsCount) : base(enumerator)
        {
            tasks = new List<Task>();
            this.threadsCount = threadsCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            // notify about starting to work
            if (WorkerObserver != null)
                WorkerObserver.OnPreviewStarted();

            if (IsStopping)
                throw new System.InvalidOperationException("Tying to start EnumerationWorker while it is stopping");

            // запускаме паралелни треда да работим всеки по отделно
            int i;
            // The lock is held for the whole launch loop. No continuation can remove a task until
            // all tasks are in the list, so the list cannot be seen as empty too early.
            lock (tasks)
            {
                for (i = 0; i < this.threadsCount; i++)
                {
                    // Spaces the launches 100 ms apart, so starting 4 threads takes at least 400
                    // ms.
                    Thread.Sleep(100);

                    var task = Task.Factory.StartNew(WorkerThread);
                    tasks.Add(task);
                    // ContinueWith runs on any outcome, including an exception from Handle, so a
                    // failing task still counts towards the end of the run.
                    task.ContinueWith(OnTaskCompleted);
                }
            }
            OnStarted();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WorkerThread()
        {
            while (!StopRequested)
            {
                T element;
                lock (Enumerator)
                {
                    if (!Enumerator.MoveNext())
                        break;

                    element = Enumerator.Current;
                }

                Handle(element);
                OnItemHandled(element);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTaskCompleted(Task task)
        {
            // Continuations from different tasks can run concurrently, so the List is accessed
            // under a lock.
            bool empty;
            lock (tasks)
            {
                tasks.Remove(task);
                empty = tasks.Count == 0;
            }

            // Only the continuation that empties the list goes on. With 3 tasks, only the third to
            // finish reports the result.
            if (empty)
            {
                if (StopRequested)
                {
                    StopRequested = false;
                    OnStopped();
                    IsStopping = false;
                    return;
                }
                OnCompleted();
            }
        }
    }
}
