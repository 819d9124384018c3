using System;

namespace CalsaLia
{
    /// <summary>
    /// Tells of exceptions that no code caught on any thread.
    /// </summary>
    public static class UnhandledExceptionMonitor
    {
        public static event Action<Exception> UnhandledException;

        static UnhandledExceptionMonitor()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, args) => UnhandledException?.Invoke((Exception)args.ExceptionObject);
        }
    }
}
