using System.Collections.Generic;
using System.Threading;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Import
{
    /// <summary>
    /// Builds the statistics of the hands it takes from an enumerator it may share with other
    /// workers, with the BuildStatsHelper of its own thread. A hand that fails is reported to
    /// the observer and skipped.
    /// </summary>
    public class BuildStatsWorker : EnumerationWorker<Hand>
    {
        private readonly ThreadLocal<BuildStatsHelper> _buildStatsHelper;
        private readonly BuildStatsWorkerObserver _buildObserver;

        public BuildStatsWorker(IEnumerator<Hand> enumerator, ThreadLocal<BuildStatsHelper> buildStatsHelper,
            BuildStatsWorkerObserver buildObserver) : base(enumerator)
        {
            LockObject = new object();
            _buildStatsHelper = buildStatsHelper;
            _buildObserver = buildObserver;
        }

        public override void Handle(Hand item)
        {
            var helper = _buildStatsHelper.Value;
            try
            {
                helper.HandleHand(item);
                helper.HandsBuiltCount++;
            }
            catch (HandHandlingException)
            {
                // Already logged by HandleHand.
                ((IBuildStatsWorkerObserver)EnumerationWorkerObserver)?.OnErrorInHand(item);
            }

            _buildObserver.OnItemHandled(item);
        }
    }
}
