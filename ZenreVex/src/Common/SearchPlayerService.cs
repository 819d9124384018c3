using System.Linq;
using Common;
using ZenreVex.Common.SearchDialog;
using ZenreVex.Database;
using ZenreVex.Poker;

namespace ZenreVex.Common
{
    /// <summary>
    /// Lets the user find a player among those with statistics.
    /// </summary>
    public static class SearchPlayerService
    {
        /// <summary>
        /// The player picked in the search dialog; null when it was cancelled.
        /// </summary>
        public static NicknameRoom? ShowSearchPlayerDialog()
        {
            var players = Workflow.Get<PlayersRepository>().GetAllPlayers().Select(x => x.Player).ToList();
            var dialog = WindowPositionHelper.SetOpenInCenterMouse(new SearchPlayerDialogView(players));
            return dialog.ShowDialog() == true ? dialog.SelectedPlayer : null;
        }
    }
}
