using System.IO;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Model;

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
            var fileName = FileHelper.ReplaceRestrictedCharsInFileName(notes.Player.Nickname) + "," + notes.Player.Room.ToAbbreviation() + PathsProvider.GetExtension<PlayerNotes>();
            new SaveLoadObjectProto().SaveObject(Path.Combine(PathsProvider.GetAbsoluteDir<PlayerNotes>(), fileName), notes);
        }
    }
}
