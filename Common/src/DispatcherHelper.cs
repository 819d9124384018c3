using System;
using System.Windows.Threading;

namespace Common
{
    /// <summary>
    /// Runs work on the application's main thread, the one whose Dispatcher the application
    /// registered in Workflow.
    /// </summary>
    public static class DispatcherHelper
    {
        private static Dispatcher Dispatcher => Workflow.Get<Dispatcher>();

        public static bool IsMainThread()
        {
            return Dispatcher.CheckAccess();
        }

        /// <summary>
        /// Queues the action on the main thread; the operation tells when it has run, and holds
        /// what it threw.
        /// </summary>
        public static DispatcherOperation Invoke(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            return Dispatcher.InvokeAsync(action, priority);
        }

        /// <summary>
        /// Runs the action at once on the main thread, returning null, and queues it from any
        /// other.
        /// </summary>
        public static DispatcherOperation InvokeIfNotSTA(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            if (IsMainThread())
            {
                action();
                return null;
            }
            return Invoke(action, priority);
        }
    }
}
