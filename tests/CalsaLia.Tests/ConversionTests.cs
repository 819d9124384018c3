using System;
using System.IO;
using Common;
using ConvertFrom2_0Lib;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;
using Xunit;

namespace CalsaLia.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void OldConfigIsConvertedSavedWhereItIsLoadedAndTheOldFilesGo()
        {
            using var dir = new TempDirectory();
            // The converters join old paths with "\\", as on Windows; the folder is made that way too.
            var oldGroup = Path.Combine(Directory.CreateDirectory(dir.Path + "\\Config\\FilterGroups").FullName, "weak.fgroup");
            // The old group is saved with the old protobuf model, the format the converter reads.
            new SaveLoadObjectProto(ConvertFrom2_0Lib.Old.ProtobufOldModel.Model).SaveObject(oldGroup,
                new ConvertFrom2_0Lib.Old.FilterGroup { Id = 5, Name = "Weak", FilterId = 40, Abbreviation = "W", Color = "#FF0000", IsWeak = true });
            var oldMarkers = dir.Path + "\\Config\\colorMarkers.cg";
            var markerId = Guid.NewGuid();
            // The old markers were XML. The converted ones are read back as protobuf.
            new SaveLoadObjectXML().SaveObject(oldMarkers, new ConvertFrom2_0Lib.Old.ConfigColorMarkers
            {
                ColorMarkers = { new ConvertFrom2_0Lib.Old.ColorMarker { Id = markerId, Color = "#00FF00", IsReg = true, Description = "reg" } }
            });

            new MainConverter().Convert();

            // The converted group is read from where FilterGroup files are loaded, under a name
            // taken from its id.
            var group = new SaveLoadObjectProto().LoadObject<FilterGroup>(dir.Path + PathsProvider.GetRelativeDir<FilterGroup>() + "\\" + new FilterGroup { Id = 5 }.GetFileName());
            Assert.Equal((5, "Weak", 40, "W", "#FF0000", true), (group.Id, group.Name, group.FilterId, group.Abbreviation, group.Color, group.IsWeak));
            // Converted files replace the old ones, which are deleted.
            Assert.False(File.Exists(oldGroup));
            var markers = new SaveLoadObjectProto().LoadObject<ConfigColorMarkers>(ConfigColorMarkers.FilePath);
            Assert.Equal((markerId, "#00FF00", true), (markers.ColorMarkers[0].Id, markers.ColorMarkers[0].Color, markers.ColorMarkers[0].IsReg));
            Assert.False(File.Exists(oldMarkers));
        }

        [Fact]
        public void NothingIsWrittenWhenThereIsNoOldConfig()
        {
            using var dir = new TempDirectory();

            new MainConverter().Convert();

            // With nothing to convert, no file may be written anywhere under the folder.
            Assert.Empty(Directory.GetFiles(dir.Path, "*", SearchOption.AllDirectories));
        }
    }
}
