using System.Collections.Generic;
using System.Linq;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// The notes on a player, read from his notes file, for the notes icon and the hand lists.
    /// </summary>
    public class PlayerNotesProvider
    {
        private readonly PlayerNotesSaveLoad _saveLoad = new PlayerNotesSaveLoad();

        /// <summary>
        /// Null when the player has no notes.
        /// </summary>
        public PlayerNotes GetNotes(NicknameRoom player)
        {
            return _saveLoad.LoadNotes(player);
        }

        /// <summary>
        /// The hands put in the player's note, as one group named after the notes; none when the
        /// note holds no hand.
        /// </summary>
        public List<NoteGroup> GetNoteGroups(PlayerNotes notes)
        {
            var handIds = notes?.NoteBoxData?.NotedHands.Select(x => x.HandId).Where(x => x != 0).ToList();
            return handIds == null || handIds.Count == 0
                ? new List<NoteGroup>()
                : new List<NoteGroup> { new NoteGroup { Name = Properties.Config.Notes, HandIds = handIds } };
        }
    }
}
