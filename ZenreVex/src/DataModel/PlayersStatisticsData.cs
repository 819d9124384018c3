using System.Collections.Generic;
using System.Linq;
using Common;
using ProtoBuf;
using ZenreVex.Config;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// Everything built from the hands of one player: the statistics of each filter in each game
    /// type, the same against the hero, the hands and winnings per game type, the report data of
    /// every hand, the winnings and the tournaments. A partial one holds only what a build added
    /// since it was last saved.
    /// </summary>
    [ProtoContract]
    public class PlayersStatisticsData
    {
        [ProtoMember(1)]
        public NicknameRoom Player;
        [ProtoMember(2)]
        public bool IsPartial;
        [ProtoMember(3)]
        public int TotalHandsCount;
        /// <summary>
        /// By GetKey(filter id, game type id).
        /// </summary>
        [ProtoMember(4)]
        public Dictionary<long, FilterStatData> FilterStatDatas = new Dictionary<long, FilterStatData>();
        /// <summary>
        /// The player's statistics in the hands he played against the hero, by GetKey(filter id,
        /// game type id).
        /// </summary>
        [ProtoMember(5)]
        public Dictionary<long, FilterStatData> HerosFilterStatDatas = new Dictionary<long, FilterStatData>();
        [ProtoMember(6)]
        public Dictionary<int, GameTypeData> GameTypeDatas = new Dictionary<int, GameTypeData>();
        [ProtoMember(7)]
        public Dictionary<int, GameTypeData> HerosGameTypeDatas = new Dictionary<int, GameTypeData>();
        [ProtoMember(8)]
        public List<ReportHandData> ReportHandDatas = new List<ReportHandData>();
        [ProtoMember(9)]
        public PlayerWinningsSummary WinnningsSummary = new PlayerWinningsSummary
        {
            CashWinData = new PlayerStatisticsWinData(),
            TournamentsWinData = new TournamentsWinData()
        };
        [ProtoMember(10)]
        public PlayerTournamentSummaries TournamentSummaries = new PlayerTournamentSummaries();

        /// <summary>
        /// The statistics of filters as shown, by GetKey(filter id, game type id); kept in memory
        /// only, by whoever shows them, and updated with the hands built meanwhile.
        /// </summary>
        public readonly Dictionary<long, FilterStatData> CachedFilterStatDatas = new Dictionary<long, FilterStatData>();
        public readonly Dictionary<long, FilterStatData> CachedHerosFilterStatDatas = new Dictionary<long, FilterStatData>();

        /// <summary>
        /// Changed by the auto-import and not saved since.
        /// </summary>
        public bool IsChangedByAutoImport;

        public static long GetKey(int filterId, int gameTypeId)
        {
            return ((long)filterId << 32) | (uint)gameTypeId;
        }

        /// <summary>
        /// Null when the player has no hands in the game type.
        /// </summary>
        /// <summary>
        /// The configured game type of the mode (tournament or cash) in which the player has the
        /// most hands; null when he has none there.
        /// </summary>
        public GameTypeOption GetMajorGameType(bool isTourney)
        {
            return ConfigGameTypes.I.GameTypes
                .Where(x => x.GameType.IsTourney == isTourney && GameTypeDatas.ContainsKey(x.Id))
                .OrderByDescending(x => GameTypeDatas[x.Id].HandsCount)
                .FirstOrDefault();
        }

        public GameTypeData GetGameTypeData(int gameTypeId)
        {
            return GameTypeDatas.GetValue(gameTypeId);
        }

        /// <summary>
        /// The statistics of the player in the game type, read from these as they are when asked.
        /// </summary>
        public GameTypeStatData GetGameTypeStatData(int gameTypeId)
        {
            return new GameTypeStatData { Psd = this, GameTypeId = gameTypeId };
        }

        public GameTypeData GetGameTypeDateOrCreate(int gameTypeId)
        {
            return GetOrCreate(GameTypeDatas, gameTypeId);
        }

        public GameTypeData GetHerosGameTypeDateOrCreate(int gameTypeId)
        {
            return GetOrCreate(HerosGameTypeDatas, gameTypeId);
        }

        public FilterStatData GetFilterStatDataOrCreate(int filterId, int gameTypeId)
        {
            return GetOrCreate(FilterStatDatas, filterId, gameTypeId);
        }

        public FilterStatData GetHerosFilterStatDataOrCreate(int filterId, int gameTypeId)
        {
            return GetOrCreate(HerosFilterStatDatas, filterId, gameTypeId);
        }

        public void UpdateFilterStat(FilterStatData filterStatData, CheckFilterData checkData)
        {
            filterStatData.StatData.Update(checkData);
        }

        /// <summary>
        /// Only a statistic being shown is updated.
        /// </summary>
        public void UpdateCachedFilterStatData(int filterId, int gameTypeId, CheckFilterData checkData)
        {
            CachedFilterStatDatas.GetValue(GetKey(filterId, gameTypeId))?.StatData.Update(checkData);
        }

        public void UpdateCachedHerosFilterStatData(int filterId, int gameTypeId, CheckFilterData checkData)
        {
            CachedHerosFilterStatDatas.GetValue(GetKey(filterId, gameTypeId))?.StatData.Update(checkData);
        }

        public void Add(ReportHandData reportHandData)
        {
            ReportHandDatas.Add(reportHandData);
        }

        public void IncrementCashWinData(PlayerStatisticsWinData winData)
        {
            WinnningsSummary.CashWinData.Add(winData);
        }

        private static GameTypeData GetOrCreate(Dictionary<int, GameTypeData> datas, int gameTypeId)
        {
            if (!datas.TryGetValue(gameTypeId, out var data))
                datas.Add(gameTypeId, data = new GameTypeData { GameTypeId = gameTypeId });
            return data;
        }

        private static FilterStatData GetOrCreate(Dictionary<long, FilterStatData> datas, int filterId, int gameTypeId)
        {
            var key = GetKey(filterId, gameTypeId);
            if (!datas.TryGetValue(key, out var data))
                datas.Add(key, data = new FilterStatData { FilterId = filterId, GameTypeId = gameTypeId });
            return data;
        }

        /// <summary>
        /// Adds the statistics of another record of the same player, e.g. the part a build saved
        /// apart, into this one.
        /// </summary>
        public PlayersStatisticsData AddData(PlayersStatisticsData other)
        {
            TotalHandsCount += other.TotalHandsCount;
            AddFilterStats(FilterStatDatas, other.FilterStatDatas);
            AddFilterStats(HerosFilterStatDatas, other.HerosFilterStatDatas);
            AddGameTypeDatas(GameTypeDatas, other.GameTypeDatas);
            AddGameTypeDatas(HerosGameTypeDatas, other.HerosGameTypeDatas);
            ReportHandDatas.AddRange(other.ReportHandDatas);
            WinnningsSummary.CashWinData.Add(other.WinnningsSummary.CashWinData);
            WinnningsSummary.TournamentsWinData.Add(other.WinnningsSummary.TournamentsWinData);
            TournamentSummaries.Add(other.TournamentSummaries);
            return this;
        }

        private static void AddFilterStats(Dictionary<long, FilterStatData> to, Dictionary<long, FilterStatData> from)
        {
            foreach (var pair in from)
            {
                if (to.TryGetValue(pair.Key, out var data))
                    data.StatData.AddData(pair.Value.StatData);
                else
                    to.Add(pair.Key, pair.Value);
            }
        }

        private static void AddGameTypeDatas(Dictionary<int, GameTypeData> to, Dictionary<int, GameTypeData> from)
        {
            foreach (var pair in from)
            {
                if (!to.TryGetValue(pair.Key, out var data))
                    to.Add(pair.Key, data = new GameTypeData { GameTypeId = pair.Key });
                data.HandsCount += pair.Value.HandsCount;
                data.AmountWon += pair.Value.AmountWon;
            }
        }
    }
}
