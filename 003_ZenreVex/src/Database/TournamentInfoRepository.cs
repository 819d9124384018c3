// SKELETON
using System.Collections.Concurrent;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public class TournamentInfoRepository
    {
        private readonly ConcurrentDictionary<int, TournamentInfo> _tournaments = new ConcurrentDictionary<int, TournamentInfo>();

        /// <summary>
        /// Keeps the tournament of the hand.
        /// </summary>
        public void OnHandImported(Hand hand)
        {
            _tournaments[hand.TournamentInfo.TournamentId] = hand.TournamentInfo;
        }
    }
}
