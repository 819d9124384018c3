using System.Collections.Concurrent;
using Common;
using ZenreVex.Import;

namespace ZenreVex.Model
{
    public class FilterCheckProxyProvider
    {
        private readonly ConcurrentDictionary<int, FilterCheckProxy> _proxies = new ConcurrentDictionary<int, FilterCheckProxy>();

        /// <summary>
        /// The one proxy of the filter id, made on first request from the loaded filters.
        /// </summary>
        public FilterCheckProxy GetProxyReference(int filterId)
        {
            return _proxies.GetOrAdd(filterId, id => new FilterCheckProxy { BaseFilter = Workflow.Get<Repository<Filter>>().GetById(id) });
        }
    }
}
