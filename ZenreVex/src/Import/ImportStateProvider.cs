using Common;

namespace ZenreVex.Import
{
    /// <summary>
    /// Whether a manual import or statistics build is running, from ManualImportStarted to
    /// ManualImportStopped.
    /// </summary>
    public class ImportStateProvider
    {
        public volatile bool IsManualImportRunning;

        public ImportStateProvider()
        {
            Workflow.EventAggregator.GetEvent<ManualImportStarted>().Subscribe(_ => IsManualImportRunning = true);
            Workflow.EventAggregator.GetEvent<ManualImportStopped>().Subscribe(_ => IsManualImportRunning = false);
        }
    }
}
