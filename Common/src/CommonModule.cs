using Microsoft.Practices.Prism.Events;

namespace Common
{
    public class CommonModule
    {
        /// <summary>
        /// A given aggregator replaces the default one; without it the aggregator that earlier
        /// subscribers already use stays.
        /// </summary>
        public void Initialize(IEventAggregator eventAggregator = null)
        {
            if (eventAggregator != null)
                Workflow.EventAggregator = eventAggregator;
        }
    }
}
