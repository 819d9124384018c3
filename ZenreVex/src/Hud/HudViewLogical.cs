using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Database;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    /// <summary>
    /// The HUD of one table: the items of the HUD profile laid out for each player seated, each
    /// at its place for the player's seat, over the whole HUD area.
    /// </summary>
    public class HudViewLogical : FrameworkElementLogical
    {
        private readonly Size hudAreaSize;
        private readonly TableHudManager tableHudManager;
        private readonly List<StatPageItemViewLogical> items = new List<StatPageItemViewLogical>();
        private readonly Dictionary<NicknameRoom, List<StatsTableViewLogical>> tablesByPlayer = new Dictionary<NicknameRoom, List<StatsTableViewLogical>>();
        private HudData hudData;
        private Size tableSize;

        static HudViewLogical()
        {
            // The stats tables of the HUD hear of the players' display data through it.
            if (Workflow.Get<DisplayDataChangedEventAggregator>() == null)
                Workflow.RegisterInstance(new DisplayDataChangedEventAggregator());
        }

        /// <summary>
        /// tableSize is the size the items are placed for: the table's client area, or the base
        /// table size when the HUD is scaled.
        /// </summary>
        public HudViewLogical(HudData hudData, Size hudAreaSize, Size tableSize, TableHudManager tableHudManager)
        {
            this.hudData = hudData;
            this.hudAreaSize = hudAreaSize;
            this.tableSize = tableSize;
            this.tableHudManager = tableHudManager;

            var hand = hudData.Hand;
            var psdCache = Workflow.Get<PsdCache>();
            var notesProvider = Workflow.Get<PlayerNotesProvider>();
            var isReplayer = hudData.HandSource == HandSources.Replayer;
            var gameTypeId = hudData.GameTypeOption?.Id ?? 0;

            foreach (var player in hand.Players.Where(x => !x.IsSittingOut))
            {
                var nicknameRoom = player.Nickname.ToNicknameRoom(hand.Room);
                var psd = psdCache?.GetPsd(nicknameRoom) ?? new PlayersStatisticsData { Player = nicknameRoom };
                var notes = notesProvider.GetNotes(nicknameRoom);
                var data = new StatisticsViewData
                {
                    Psd = psd,
                    HandsCount = psd.GetGameTypeData(gameTypeId)?.HandsCount ?? 0,
                    GameTypeOption = hudData.GameTypeOption,
                    GameTypeStatData = new GameTypeStatData { Psd = psd, GameTypeId = gameTypeId },
                    CurrentHand = hand,
                    PlayerInHand = player,
                    PlayerDynamicDisplayData = hudData.PlayerDynamicDisplayDatas?.FirstOrDefault(x => x.Player == nicknameRoom),
                    PlayerNotes = notes,
                    NoteGroups = notesProvider.GetNoteGroups(notes)
                };
                var context = new StatisticsViewContext
                {
                    IsHud = true,
                    IsReplayer = isReplayer,
                    TableHudManager = tableHudManager,
                    PopupProfile = hudData.MainPopupProfile,
                    HeroName = hand.HeroPlayer?.Nickname
                };

                foreach (var item in hudData.HudProfile.Popup.StatPages.SelectMany(x => x.Items))
                {
                    var itemLogical = new StatPageItemViewLogical(item, data, context)
                    {
                        Player = nicknameRoom,
                        SeatNmbInHud = player.SeatNmb,
                        HudDeltaParams = new HudDeltaParams(hand.Room, hand.TableSize, hand.GameTypeOption?.GameType, player.SeatNmb, item.Guid, isReplayer),
                        HorizontalAlignment = HorizontalAlignment.Left,
                        VerticalAlignment = VerticalAlignment.Top
                    };

                    var content = MainPopupLogical.GetContentLogical(item.Content, data, context);
                    if (content != null)
                        itemLogical.AddLogicalChild(content);
                    if (content is StatsTableViewLogical)
                    {
                        List<StatsTableViewLogical> tables;
                        if (!tablesByPlayer.TryGetValue(nicknameRoom, out tables))
                            tablesByPlayer.Add(nicknameRoom, tables = new List<StatsTableViewLogical>());
                        tables.Add((StatsTableViewLogical)content);
                    }

                    PlaceItem(itemLogical);
                    items.Add(itemLogical);
                    AddLogicalChild(itemLogical);
                }
            }

            // The HUD's menu, at the top left corner of the table.
            AddLogicalChild(new HudMenuLogical(tableHudManager, hudData.GameTypeOption) { Margin = new Thickness(ConfigHudGeneral.I.HudAreaGapX, ConfigHudGeneral.I.HudAreaGapY, 0, 0) });
        }

        public override FrameworkElement GetRootView()
        {
            return new Grid();
        }

        /// <summary>
        /// Takes the display data of the players after an action: the stats tables show and hide
        /// their cells by it, and the tables of a player who folded keep only what shows after a
        /// fold, when the HUD hides on a fold.
        /// </summary>
        public void Update(HudData hudData)
        {
            this.hudData = hudData;
            if (hudData.PlayerDynamicDisplayDatas == null)
                return;

            var aggregator = Workflow.Get<DisplayDataChangedEventAggregator>();
            foreach (var displayData in hudData.PlayerDynamicDisplayDatas)
            {
                aggregator.Publish(displayData);

                List<StatsTableViewLogical> tables;
                if (displayData.IsFolded && ConfigHudGeneral.I.HideHudIfFolded && tablesByPlayer.TryGetValue(displayData.Player, out tables))
                    tables.ForEach(x => x.OnPlayerFolded());
            }
        }

        /// <summary>
        /// Places the items again for the new size of the table.
        /// </summary>
        public void OnTableSizeChanged(Size tableSize)
        {
            this.tableSize = tableSize;
            foreach (var item in items)
            {
                PlaceItem(item);
                if (item.RootView != null)
                    item.RootView.Margin = item.Margin;
            }
        }

        private void PlaceItem(StatPageItemViewLogical item)
        {
            var position = HudDeltaHelper.GetPosition(item.HudDeltaParams, tableSize, new Size(ConfigHudGeneral.I.HudAreaGapX, ConfigHudGeneral.I.HudAreaGapY));
            item.Margin = new Thickness(position.X, position.Y, 0, 0);
        }
    }
}
