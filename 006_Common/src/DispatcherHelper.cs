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

        public static void Invoke(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            Dispatcher.Invoke(action, priority);
        }

        /// <summary>
        /// Runs the action at once on the main thread, and through the dispatcher from any other.
        /// </summary>
        public static void InvokeIfNotSTA(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            if (IsMainThread())
                action();
            else
                Invoke(action, priority);
        }
    }
}
