using System;
using System.Collections.Generic;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Hud
{
    /// <summary>
    /// What a HUD over a table shows for one state of a hand: the hand, the HUD and main popup
    /// profiles of its game type, and after an action what each player did in it.
    /// </summary>
    public class HudData
    {
        public Hand Hand;
        public HandSources HandSource;
        public GameTypeOption GameTypeOption;
        public HudProfile HudProfile;
        public PopupProfile MainPopupProfile;

        /// <summary>
        /// The display filters of the HUD profile, to be checked against the hand.
        /// </summary>
        public HudProfileProxy HudPopupProxy;

        /// <summary>
        /// Null at the start of a hand.
        /// </summary>
        public List<PlayerDynamicDisplayData> PlayerDynamicDisplayDatas;

        /// <summary>
        /// The ids of the display filters each player, by nickname, hit in the hand; null at the
        /// start of a hand.
        /// </summary>
        public Dictionary<string, List<int>> PlayersHitedFilters;

        public IntPtr TableHwnd;
        public string TableName;

        /// <summary>
        /// The player whose seat the HUD is laid out around: the hero, unless another is given.
        /// </summary>
        public PlayerInHand PlayerOnPrefferedSeat;

        /// <summary>
        /// The hand is at its start, before any action.
        /// </summary>
        public bool IsInitialHandState;

        /// <summary>
        /// The HUD is the HUD editor's preview on the replayer.
        /// </summary>
        public bool IsEditorsPreview;

        /// <summary>
        /// The side software message the hand was built from; null for other hands.
        /// </summary>
        public DynamicMessagesSequence DynamicMessage;

        public TableHudManager TableHudManager;
    }
}
