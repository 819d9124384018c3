using System.Collections.Generic;
using System.IO;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// The quick notes of every player, one file per player in the folder of PlayerQuickNotes.
    /// </summary>
    public class QuickNotesRepository
    {
        public readonly Dictionary<NicknameRoom, PlayerQuickNotes> Values = new Dictionary<NicknameRoom, PlayerQuickNotes>();

        /// <summary>
        /// Reads all files anew; files that can't be read are left out, and a later file of the
        /// same player replaces an earlier one.
        /// </summary>
        public void LoadAll()
        {
            Values.Clear();
            var directory = PathsProvider.GetAbsoluteDir<PlayerQuickNotes>();
            if (!Directory.Exists(directory))
                return;

            var saveLoadService = new SaveLoadObjectProto();
            foreach (var path in Directory.GetFiles(directory, "*" + PathsProvider.GetExtension<PlayerQuickNotes>()))
            {
                var notes = saveLoadService.TryLoadObject<PlayerQuickNotes>(path);
                if (notes != null)
                    Values[notes.Player] = notes;
            }
        }
    }
}
