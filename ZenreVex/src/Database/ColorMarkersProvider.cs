using System.IO;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// Keeps each player's colour marker as JSON in a file of its own in the folder of
    /// PlayerColorMarker, named by the nickname and the room as the 2.0 conversion writes them.
    /// </summary>
    public class ColorMarkersProvider : IColorMarkersProvider
    {
        /// <summary>
        /// The player's marker, or null when none was saved or its file can't be read.
        /// </summary>
        public ColorMarker GetMarker(NicknameRoom player)
        {
            return new SaveLoadObjectJson().TryLoadObject<PlayerColorMarker>(GetPath(player))?.ColorMarker;
        }

        public void SetMarker(NicknameRoom player, ColorMarker marker)
        {
            new SaveLoadObjectJson().SaveObject(GetPath(player), new PlayerColorMarker { Player = player, ColorMarker = marker });
        }

        private static string GetPath(NicknameRoom player)
        {
            return Path.Combine(PathsProvider.GetAbsoluteDir<PlayerColorMarker>(), FileHelper.ReplaceRestrictedCharsInFileName(player.Nickname) + "," + player.Room.ToAbbreviation() + PathsProvider.GetExtension<PlayerColorMarker>());
        }
    }
}
