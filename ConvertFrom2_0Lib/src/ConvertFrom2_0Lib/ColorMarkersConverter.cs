/*
 * Migrates per-player color markers from old XML .cm files in the working directory's ColorMarkers
 * folder into JSON files, one per player. Each old marker is copied into the new model, then
 * looked up in the global ConfigColorMarkers by id or by matching color and IsReg flag. A match
 * overwrites the copy's fields with the config entry. A miss appends the copy to the config and
 * saves it. The target directory is created first so the saves have a place to land.
 */
using Common;
using ZenreVex;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Poker;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib
{
  public class ColorMarkersConverter
  {
    [MethodImpl]
    public void ConvertColorMarkers()
    {
      DirectoryHelper.CreateIfNotExists(PathsProvider.GetAbsoluteDir<PlayerColorMarker>());
      RefactoredObjectConverter.ConvertAll<ConvertFrom2_0Lib.Old.PlayerColorMarker>(Environment.CurrentDirectory + "\\ColorMarkers", ".cm", oldMarker =>
      {
        PlayerColorMarker marker = ConvertPlayerColorMarker(oldMarker);
        // Matching on color plus IsReg lets a marker with a different id reuse an existing entry
        // instead of adding a duplicate.
        ColorMarker colorMarker = ConfigColorMarkers.I.ColorMarkers.FirstOrDefault(x => x.Id.Equals(oldMarker.ColorMarker.Id) || ((x.Color == oldMarker.ColorMarker.Color && x.IsReg == oldMarker.ColorMarker.IsReg)));
        if (colorMarker != null)
        {
          marker.ColorMarker.Id = colorMarker.Id;
          marker.ColorMarker.Color = colorMarker.Color;
          marker.ColorMarker.IsReg = colorMarker.IsReg;
          marker.ColorMarker.Description = colorMarker.Description;
        }
        else
        {
          ConfigColorMarkers.I.ColorMarkers.Add(marker.ColorMarker);
          // Saving inside the loop means each newly added marker is persisted before the next file
          // is processed.
          ConfigColorMarkers.I.Save();
        }
        // The file name is the nickname with restricted characters replaced, a comma, the room
        // abbreviation and the PlayerColorMarker extension.
        new SaveLoadObjectJson().SaveObject(PathsProvider.GetAbsoluteDir<PlayerColorMarker>() + "\\" + FileHelper.ReplaceRestrictedCharsInFileName(marker.Player.Nickname) + "," + marker.Player.Room.ToAbbreviation() + PathsProvider.GetExtension<PlayerColorMarker>(), marker);
      }, false, new SaveLoadObjectXML());
    }

    [MethodImpl]
    public PlayerColorMarker ConvertPlayerColorMarker(ConvertFrom2_0Lib.Old.PlayerColorMarker oldMarker)
    {
      return new PlayerColorMarker
      {
        Player = new NicknameRoom
        {
          Nickname = oldMarker.Player.Nickname,
          Room = oldMarker.Player.Room,
        },
        ColorMarker = ConvertColorMarker(oldMarker.ColorMarker)
      };
    }

    [MethodImpl]
    public ColorMarker ConvertColorMarker(ConvertFrom2_0Lib.Old.ColorMarker oldMarker)
    {
      return new ColorMarker
      {
        Color = oldMarker.Color,
        Description = oldMarker.Description,
        Id = oldMarker.Id,
        IsReg = oldMarker.IsReg,
      };
    }

    [MethodImpl]
    public void ConvertColorMarkersConfig()
    {
    }
  }
}
