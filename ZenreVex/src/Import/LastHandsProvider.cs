using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
    /// <summary>
    /// Finds a player's hands through the hand ids his built statistics keep, and reads them from
    /// the hands table.
    /// </summary>
    public class LastHandsProvider : ILastHandsProvider
    {
        private const int BatchSize = 100;

        public List<Hand> GetLastHands(NicknameRoom player, int count)
        {
            return GetHandsNewestFirst(player).Take(count).ToList();
        }

        public List<Hand> GetLastHandsKnownCards(NicknameRoom player, int count)
        {
            return GetHandsNewestFirst(player).Where(x => x.GetPlayer(player.Nickname)?.IsCardsKnown == true).Take(count).ToList();
        }

        /// <summary>
        /// Read a batch at a time, as far as they are asked for. None when the player has no
        /// built statistics.
        /// </summary>
        private static IEnumerable<Hand> GetHandsNewestFirst(NicknameRoom player)
        {
            var psd = Workflow.Get<PsdCache>().GetPsd(player);
            if (psd == null)
                yield break;

            var handIds = psd.ReportHandDatas.OrderByDescending(x => x.Date).Select(x => x.HandId).ToList();

            for (var i = 0; i < handIds.Count; i += BatchSize)
            {
                foreach (var hand in HandsFromDatabaseProvider.ToHandsFromDatabase(handIds.Skip(i).Take(BatchSize), true, false))
                    yield return hand;
            }
        }
    }
}
