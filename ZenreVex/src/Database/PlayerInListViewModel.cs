using Common;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// A player in the players list: his hands and his base stats, which may be null when none
    /// are kept for him.
    /// </summary>
    public class PlayerInListViewModel : ObservableObject
    {
        private readonly PlayerBaseStats _baseStats;
        private bool _isSelected;

        public PlayerInListViewModel(PlayerHandsData handsData, PlayerBaseStats baseStats, bool isSelected)
        {
            HandsData = handsData;
            _baseStats = baseStats;
            _isSelected = isSelected;
        }

        public PlayerHandsData HandsData { get; }

        public string Nickname => HandsData.Player.Nickname;

        public Rooms Room => HandsData.Player.Room;

        /// <summary>
        /// The sort column of cash mode.
        /// </summary>
        public int HandsCash => HandsData.WinningsSummary.CashWinData.HandsCount;

        /// <summary>
        /// The sort column of tournament mode.
        /// </summary>
        public int HandsTournaments => HandsData.WinningsSummary.TournamentsWinData.HandsCount;

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; RaisePropertyChanged(nameof(IsSelected)); }
        }

        /// <summary>
        /// A VPIP bound is missed by a player without base stats.
        /// </summary>
        public bool HitsFilter(PlayersCashFilter filter)
        {
            return HandsCash >= filter.MinHands
                   && (filter.MinVpip == null || _baseStats?.Vpip >= filter.MinVpip)
                   && (filter.MaxVpip == null || _baseStats?.Vpip <= filter.MaxVpip);
        }

        public bool HitsFilter(PlayersTournametnsFilter filter)
        {
            return HandsTournaments >= filter.MinHands;
        }
    }
}
