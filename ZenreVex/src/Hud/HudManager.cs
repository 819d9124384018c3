using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Hands the side software messages, the party caption hands and the auto-imported hands to
    /// the TableHudManager of their table window, one for each window. The work of a table runs
    /// off the UI thread, one item after another in the order it came.
    /// </summary>
    public class HudManager
    {
        /// <summary>
        /// Hovering the HUD opens no popups.
        /// </summary>
        public static bool IsPopupsDisabled;

        private readonly IFindTable _findTable;
        private readonly Dictionary<IntPtr, TableHudManager> _tableHudManagers = new Dictionary<IntPtr, TableHudManager>();
        private readonly Dictionary<IntPtr, Task> _tableWork = new Dictionary<IntPtr, Task>();

        public HudManager(IFindTable findTable)
        {
            _findTable = findTable;
            Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(OnHandAutoImported);
            Workflow.Get<HudBaseController>().WindowClosed += OnTableWindowClosed;
        }

        /// <summary>
        /// The room is the one the side software works for, or else the one whose table windows
        /// have the window's class.
        /// </summary>
        public void OnDynamicMessagesReceived(DynamicMessagesSequence sequence)
        {
            sequence.TableTitle = _findTable.GetTableTitle(sequence.TableHwnd);
            var room = RoomsHelper.AllRooms.FirstOrDefault(x => x.GetAttribute<SideSoftwareAttribute>()?.SideSoftware.Contains(sequence.SideSoftware) == true);
            if (room == Rooms.Unrecognized)
                room = _findTable.GetRoom(sequence.TableHwnd);

            var tableHudManager = GetTableHudManager(sequence.TableHwnd, room);
            AddTableWork(sequence.TableHwnd, () => tableHudManager.HandleDynamicMsg(sequence));
        }

        /// <summary>
        /// The index orders the caption hands of a table.
        /// </summary>
        public void OnPartyPokerDynamicHandReceived(Hand hand, int index)
        {
            hand.DynamicMessage.IndexOnTable = index;
            hand.GameTypeOption = ConfigGameTypes.I.GetGameTypeOption(hand) ?? new GameTypeOption();

            var tableHudManager = GetTableHudManager(hand.TableHwnd, Rooms.PartyPoker);
            AddTableWork(hand.TableHwnd, () => tableHudManager.HandleDynamicHand(hand));
        }

        /// <summary>
        /// A hand whose table is open goes to that table's HUD.
        /// </summary>
        private void OnHandAutoImported(Hand hand)
        {
            var tableHwnd = _findTable.FindTable(hand.Room, hand.TableName);
            if (tableHwnd == IntPtr.Zero)
                return;

            hand.TableHwnd = tableHwnd;
            var tableHudManager = GetTableHudManager(tableHwnd, hand.Room);
            AddTableWork(tableHwnd, () => tableHudManager.OnHandAutoImported(hand));
        }

        /// <summary>
        /// The HUD of a closed table is disposed after the work the table still has.
        /// </summary>
        private void OnTableWindowClosed(IntPtr tableHwnd)
        {
            TableHudManager tableHudManager;
            lock (_tableHudManagers)
            {
                if (!_tableHudManagers.TryGetValue(tableHwnd, out tableHudManager))
                    return;
                _tableHudManagers.Remove(tableHwnd);
            }

            AddTableWork(tableHwnd, tableHudManager.Dispose);
            lock (_tableWork)
                _tableWork.Remove(tableHwnd);
        }

        private TableHudManager GetTableHudManager(IntPtr tableHwnd, Rooms room)
        {
            lock (_tableHudManagers)
            {
                if (!_tableHudManagers.TryGetValue(tableHwnd, out var tableHudManager))
                    _tableHudManagers.Add(tableHwnd, tableHudManager = new TableHudManager(tableHwnd, room, RegHelperProvider.Current));
                return tableHudManager;
            }
        }

        private void AddTableWork(IntPtr tableHwnd, Action work)
        {
            lock (_tableWork)
            {
                var previous = _tableWork.GetValue(tableHwnd) ?? Task.CompletedTask;
                _tableWork[tableHwnd] = previous.ContinueWith(_ =>
                {
                    try
                    {
                        work();
                    }
                    catch (Exception ex)
                    {
                        LogSessions.Hud.LogException($"in {nameof(HudManager)} for table {tableHwnd}", ex);
                    }
                });
            }
        }
    }
}
