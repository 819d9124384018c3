using System;
using System.Threading;
using Common;

namespace ZenreVex.Import
{
    /// <summary>
    /// Checks the memory every interval while started and raises MemoryLimitReached when the
    /// policy finds it over the limit. The next check waits until the handlers have returned.
    /// </summary>
    public class MemoryMonitor : IDisposable
    {
        /// <summary>
        /// Kept as a float so the divisions below give fractional MB.
        /// </summary>
        private const float BytesInMb = 1024 * 1024;

        private readonly IMemoryLimitReachedPolicy _policy;
        private readonly int _intervalMs;
        private readonly SessionAdvanced _log;
        private readonly Timer _timer;
        private volatile bool _isStarted;

        public event Action<MemoryLimitReachedArgs> MemoryLimitReached;

        public MemoryMonitor(IMemoryLimitReachedPolicy policy, int intervalMs, SessionAdvanced log)
        {
            _policy = policy;
            _intervalMs = intervalMs;
            _log = log;
            // The timer is created without a due time, so it stays idle until Start arms it.
            _timer = new Timer(_ => Check());
        }

        public void Start()
        {
            _isStarted = true;
            // A one-shot timer with an infinite period, re-armed by Check itself. Checks never
            // overlap, and slow handlers push the next check back.
            _timer.Change(_intervalMs, Timeout.Infinite);
        }

        public void Stop()
        {
            _isStarted = false;
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public void Dispose()
        {
            _isStarted = false;
            _timer.Dispose();
        }

        private void Check()
        {
            try
            {
                var gcMemoryInfo = GC.GetGCMemoryInfo();
                // Headroom is the memory the GC sees as available minus the current load. For
                // example, 16384 MB minus 12288 MB is 4096 MB.
                var availableMemoryMb = (gcMemoryInfo.TotalAvailableMemoryBytes - gcMemoryInfo.MemoryLoadBytes) / BytesInMb;
                // This is the working set of the whole process, not only the managed heap.
                var usedMemoryMb = Environment.WorkingSet / BytesInMb;

                if (_policy.IsOutOfMemoryLimit(availableMemoryMb, usedMemoryMb))
                {
                    MemoryLimitReached?.Invoke(new MemoryLimitReachedArgs
                    {
                        AvailableMemoryMb = availableMemoryMb,
                        UsedMemoryMb = usedMemoryMb,
                        OverpassMemoryLimit = true
                    });
                }
            }
            catch (Exception e)
            {
                // Failures in the policy or in handlers are only logged, so monitoring goes on.
                _log.LogException("in MemoryMonitor.Check", e);
            }

            // A Stop or Dispose before this line leaves the timer unarmed. If Dispose comes
            // between the check and Change, the resulting ObjectDisposedException is ignored.
            if (_isStarted)
            {
                try
                {
                    _timer.Change(_intervalMs, Timeout.Infinite);
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }
    }
}
