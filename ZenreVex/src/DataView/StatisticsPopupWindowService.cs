using System;
using System.Globalization;
using Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Opens the main popup of a player, laid out by the popup profile of the game type, in a
    /// popup window beside the mouse.
    /// </summary>
    public class StatisticsPopupWindowService : IStatisticsPopupService
    {
        public void ShowMainPopup(string nickname, Rooms room, GameTypeOption gameTypeOption, StatisticsViewContext context, PlayersStatisticsData psd)
        {
            psd = psd ?? Workflow.Get<PsdCache>().GetPsd(nickname.ToNicknameRoom(room));
            // Without statistics, or without a game type he has hands in, there is nothing to show.
            if (psd == null || gameTypeOption == null)
                return;

            context.PopupProfile = Workflow.Get<IProfileForGametypeProvider>().GetPopupProfile(gameTypeOption.GameType);
            var notesProvider = Workflow.Get<PlayerNotesProvider>();
            var notes = notesProvider.GetNotes(psd.Player);
            context.NoteGroups = notesProvider.GetNoteGroups(notes);
            var data = new StatisticsViewData
            {
                Psd = psd,
                HandsCount = psd.GetGameTypeData(gameTypeOption.Id)?.HandsCount ?? 0,
                GameTypeOption = gameTypeOption,
                GameTypeStatData = psd.GetGameTypeStatData(gameTypeOption.Id),
                PlayerNotes = notes,
                NoteGroups = context.NoteGroups
            };

            var window = WindowsPositionHelper.ReduceHeightToFitWorkingArea(new PopupWindow(5, 5)
            {
                Content = new StatisticsViewDataConveter().Convert(new object[] { data, context }, typeof(object), null, CultureInfo.CurrentCulture)
            });
            // The window is the root of a popup tree: the popups opened from its stats join the
            // tree, and the unpinned ones close with it when the pointer leaves it for none of them.
            PopupTreeHelper.SetGuid(window, Guid.NewGuid());
            window.MouseLeave += PopupTreeHelper.OnMouseLeavePopup;
            window.Show();
        }
    }
}
