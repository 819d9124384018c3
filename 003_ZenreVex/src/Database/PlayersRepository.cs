// SKELETON
using System.Collections.Generic;

namespace ZenreVex.Database
{
    public class PlayersRepository
    {
        public bool IsLoaded { get; set; }
        public int PlayersCount { get; set; }
        public int CashHandsCount { get; set; }
        public int TourneyHandsCount { get; set; }
        public bool CashHandsMoreThanTournaments => CashHandsCount > TourneyHandsCount;
        public int GetPlayersCount() { return PlayersCount; }
        public IEnumerable<PlayerHandsData> GetAllPlayers() { return new List<PlayerHandsData>(); }
    }
}
