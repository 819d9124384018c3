using System;
using System.Threading;

namespace CalsaLia
{
    /// <summary>
    /// Keeps the program to one running instance through a named mutex held for the life of the
    /// process.
    /// </summary>
    public static class ApplicationInstanceHelper
    {
        private static Mutex _instanceMutex;

        /// <summary>
        /// Waits up to the timeout for another instance to end; true when it is still running. An
        /// instance that ended without releasing the mutex does not count.
        /// </summary>
        public static bool IsAnotherInstanceExisted(int timeoutMs)
        {
            _instanceMutex = new Mutex(false, "CalsaLia.SingleInstance");
            try
            {
                return !_instanceMutex.WaitOne(timeoutMs);
            }
            catch (AbandonedMutexException)
            {
                return false;
            }
        }
    }
}
