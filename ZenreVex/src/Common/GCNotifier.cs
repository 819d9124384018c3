using System;
using System.Threading;

namespace ZenreVex.Common
{
    /// <summary>
    /// Tells the observer about every full garbage collection, from a background thread. The
    /// threshold (1-99) is how early before a full collection the approach is told; full-GC
    /// notification needs concurrent GC to be off.
    /// </summary>
    public class GCNotifier : IDisposable
    {
        private readonly IGCNotifierObserver _observer;
        private volatile bool _isDisposed;

        public GCNotifier(IGCNotifierObserver observer, int threshold)
        {
            _observer = observer;
            GC.RegisterForFullGCNotification(threshold, threshold);
            new Thread(WaitForFullGC) { IsBackground = true, Name = nameof(GCNotifier) }.Start();
        }

        private void WaitForFullGC()
        {
            while (!_isDisposed)
            {
                if (GC.WaitForFullGCApproach() == GCNotificationStatus.Succeeded)
                    _observer.OnFullGCApproach();
                if (GC.WaitForFullGCComplete() == GCNotificationStatus.Succeeded)
                    _observer.OnFullGCCompleted();
            }
        }

        public void Dispose()
        {
            _isDisposed = true;
            GC.CancelFullGCNotification();
        }
    }
}
