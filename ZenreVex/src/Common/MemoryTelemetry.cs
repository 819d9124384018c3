/*
 * Reports used memory as a telemetry metric every ten minutes after Start. Each report is tagged
 * with whether a manual import is in progress. The import flag is kept current by subscribing to
 * the manual import started and stopped events.
 */
using System.Collections.Generic;
using System.Timers;
using Common;
using ZenreVex.Import;
using ZenreVex.Telemetry;

namespace ZenreVex.Common
{
    public class MemoryTelemetry
    {
        private Timer _memoryTimer;
        private MemoryProvider _memoryProvider = new MemoryProvider();
        /// <summary>
        /// Set by the event handlers and read on the timer's thread; it only tags each metric with
        /// "True" or "False".
        /// </summary>
        private bool _isImporting;

        public MemoryTelemetry Start()
        {
            // 10 * 60 * 1000 = 600000 ms, which is ten minutes between reports.
            _memoryTimer = new Timer(10 * 60 * 1000);
            _memoryTimer.Elapsed += MemoryTimerOnElapsed;
            _memoryTimer.Start();

            Workflow.EventAggregator.GetEvent<ManualImportStarted>().Subscribe(OnImportStarted);
            Workflow.EventAggregator.GetEvent<ManualImportStopped>().Subscribe(OnImportStopped);

            return this;
        }

        private void MemoryTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            Telemetric.Main.TrackMetric(TeleMetrics.UsedMemoryMb, _memoryProvider.GetUsedMemory(), new Dictionary<string, string>
            {
                {TeleProperties.IsImporting, _isImporting.ToString()}
            });
        }

        private void OnImportStarted(object obj)
        {
            _isImporting = true;
        }

        private void OnImportStopped(object obj)
        {
            _isImporting = false;
        }
    }
}
