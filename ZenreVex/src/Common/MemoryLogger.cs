/*
 * Once Start is called, pushes the used and available memory figures from a MemoryProvider to the
 * main SmartInspect session as watched values every ten seconds.
 */
using System.Timers;
using Common;
using Gurock.SmartInspect;

namespace ZenreVex.Common
{
    public class MemoryLogger
    {
        private Timer _memoryTimer;
        private MemoryProvider _memoryProvider = new MemoryProvider();
        private bool _started;

        public MemoryLogger Start()
        {
            // The interval is in milliseconds, so 10000 is ten seconds; Elapsed is raised on a
            // thread-pool thread.
            _memoryTimer = new Timer(10000);
            _memoryTimer.Elapsed += MemoryTimerOnElapsed;
            _memoryTimer.Start();

            return this;
        }

        private void MemoryTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            LogSessions.Main.WatchDouble("Memory used", _memoryProvider.GetUsedMemory());
            LogSessions.Main.WatchDouble("Memory available", _memoryProvider.GetAvailableMemoryMb());
        }
    }
}
