using System;
using System.IO;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ConvertFrom2_0Lib
{
  /// <summary>
  /// Converts the old font template files into the current templates, one output file per
  /// template.
  /// </summary>
  public class TemplatesConverter
  {
    public void ConvertFonts()
    {
      // Reads .font files under Config\Fonts relative to the working directory through the old
      // type model.
      RefactoredObjectConverter.ConvertAll<ConvertFrom2_0Lib.Old.TemplatedFont>(Path.Combine(Environment.CurrentDirectory, "Config", "Fonts"), ".font", oldFont =>
      {
        // Only id, name, font size and foreground carry over; size and foreground move into Value.
        Template<FontOptions> template = new Template<FontOptions>
        {
          Id = oldFont.Id,
          Name = oldFont.Name,
          Value = new FontOptions { FontSize = oldFont.FontSize, Foreground = oldFont.Foreground },
        };
        // Saved with the default type model, not the old one used for reading.
        new SaveLoadObjectProto().SaveObject(Path.Combine(PathsProvider.GetAbsoluteDir<Template<FontOptions>>(), template.GetFileName()), template);
      }, false, new SaveLoadObjectProto(ConvertFrom2_0Lib.Old.ProtobufOldModel.Model));
    }
  }
}
