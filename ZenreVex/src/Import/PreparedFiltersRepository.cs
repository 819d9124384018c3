using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
    /// <summary>
    /// The filters and postflop diagram groups the statistics build checks hands against: every
    /// loaded one, so the statistics of any profile can be shown whatever the game type.
    /// </summary>
    public class PreparedFiltersRepository
    {
        public IEnumerable<FilterCheckProxy> GetFiltersToImport(GameType gameType)
        {
            var proxyProvider = Workflow.Get<FilterCheckProxyProvider>();
            return Workflow.Get<Repository<Filter>>().ListObjects.Select(x => proxyProvider.GetProxyReference(x.Id)).ToList();
        }

        public IEnumerable<FilterGroupProxy> GetFilterGroupsToImport(GameType gameType)
        {
            var converter = new FilterGroupProxyConverter();
            return Workflow.Get<Repository<FilterGroup>>().ListObjects.Select(converter.Convert).ToList();
        }
    }
}
