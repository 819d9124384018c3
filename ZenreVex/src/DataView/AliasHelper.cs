using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Statistics of a player or of all the players of an alias together.
    /// </summary>
    public static class AliasHelper
    {
        /// <summary>
        /// Reads the players' statistics in the background. One player's are given as they are;
        /// several players' are added up into new statistics, so the cached ones stay unchanged.
        /// Players without statistics count as empty.
        /// </summary>
        public static Task<PlayersStatisticsData> GetPlayersPsdAsync(List<NicknameRoom> players)
        {
            return Task.Run(() =>
            {
                var psdCache = Workflow.Get<PsdCache>();
                if (players.Count == 1)
                    return psdCache.GetPsd(players[0]) ?? new PlayersStatisticsData { Player = players[0] };

                var result = new PlayersStatisticsData { Player = players.FirstOrDefault() };
                foreach (var player in players)
                {
                    var psd = psdCache.GetPsd(player);
                    if (psd != null)
                        result.AddData(psd);
                }

                return result;
            });
        }
    }
}
