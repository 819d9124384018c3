using System;
using System.IO;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ConvertFrom2_0Lib
{
  /// <summary>
  /// Converts the old HUD and popup profile files into the current profiles, one output file per
  /// profile.
  /// </summary>
  public class PopupConverter
  {
    public void ConvertHudProfiles()
    {
      // Reads .hud files under Config\HudProfiles relative to the working directory, not the
      // program's folder, using the old type model.
      RefactoredObjectConverter.ConvertAll<ConvertFrom2_0Lib.Old.HudProfile>(Path.Combine(Environment.CurrentDirectory, "Config", "HudProfiles"), ".hud", oldProfile =>
      {
        // Only Id, Name, IsBase and Description carry over; other members keep the new type's
        // defaults.
        HudProfile profile = new HudProfile
        {
          Id = oldProfile.Id,
          Name = oldProfile.Name,
          IsBase = oldProfile.IsBase,
          Description = oldProfile.Description,
        };
        // Saved with the default type model, not the old one used for reading.
        new SaveLoadObjectProto().SaveObject(Path.Combine(PathsProvider.GetAbsoluteDir<HudProfile>(), profile.GetFileName()), profile);
      }, false, new SaveLoadObjectProto(ConvertFrom2_0Lib.Old.ProtobufOldModel.Model));
    }

    public void ConvertPopups()
    {
      // Same scheme as ConvertHudProfiles, for .popup files under Config\Popups in the working
      // directory.
      RefactoredObjectConverter.ConvertAll<ConvertFrom2_0Lib.Old.PopupProfile>(Path.Combine(Environment.CurrentDirectory, "Config", "Popups"), ".popup", oldProfile =>
      {
        // Only Id, Name, IsBase and Description carry over.
        PopupProfile profile = new PopupProfile
        {
          Id = oldProfile.Id,
          Name = oldProfile.Name,
          IsBase = oldProfile.IsBase,
          Description = oldProfile.Description,
        };
        new SaveLoadObjectProto().SaveObject(Path.Combine(PathsProvider.GetAbsoluteDir<PopupProfile>(), profile.GetFileName()), profile);
      }, false, new SaveLoadObjectProto(ConvertFrom2_0Lib.Old.ProtobufOldModel.Model));
    }
  }
}
