using System.Collections.Generic;
using System.Linq;
using ZenreVex.AdvancedFilter;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Checks a hand being played against filters, as the statistics build checks them.
    /// </summary>
    public class HandAnalyzer
    {
        private readonly Hand _hand;

        public HandAnalyzer(Hand hand, IActionHitsStatRanges actionHitsStatRanges)
        {
            _hand = hand;
        }

        /// <summary>
        /// The nicknames of the players for whom the hand so far is a case of the filter; null
        /// when the filter is not loaded.
        /// </summary>
        public List<string> CheckCases(FilterCheckProxy filterCheckProxy)
        {
            var filter = filterCheckProxy.BaseFilter;
            if (filter == null)
                return null;

            return new BuildStatsDataHelper()
                .GetBuildStatsHandData(_hand, Enumerable.Empty<FilterGroupProxy>(), new[] { filterCheckProxy })
                .PlayerDatas
                .Where(x => x.FilterDatas.TryGetValue(filter.Id, out var checkData) && checkData.HitCaseOpp.Case)
                .Select(x => x.Player.Nickname)
                .ToList();
        }
    }
}
