using System.IO;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// Keeps each player's notes in a file of its own in the folder of PlayerNotes, named by the
    /// nickname and the room.
    /// </summary>
    public class PlayerNotesSaveLoad
    {
        /// <summary>
        /// Writes the notes, in place of any notes saved before for the same player.
        /// </summary>
        public void SaveNotes(PlayerNotes notes)
        {
            new SaveLoadObjectProto().SaveObject(GetPath(notes.Player), notes);
        }

        /// <summary>
        /// The player's notes, or null when none were saved or their file can't be read.
        /// </summary>
        public PlayerNotes LoadNotes(NicknameRoom player)
        {
            return new SaveLoadObjectProto().TryLoadObject<PlayerNotes>(GetPath(player));
        }

        private static string GetPath(NicknameRoom player)
        {
            var fileName = FileHelper.ReplaceRestrictedCharsInFileName(player.Nickname) + "," + player.Room.ToAbbreviation() + PathsProvider.GetExtension<PlayerNotes>();
            return Path.Combine(PathsProvider.GetAbsoluteDir<PlayerNotes>(), fileName);
        }
    }
}
