using System.IO;
using ZenreVex.Config;
using Xunit;

namespace CalsaLia.Tests
{
    /// <summary>
    /// The settings pages' save path: a page writes its settings file only when it changed
    /// something, and the next start reads back what was saved.
    /// </summary>
    public class ConfigTests
    {
        [Fact]
        public void ChangedHudSettingIsSavedAndReadBackWithTheStatGapsClamped()
        {
            using var dir = new TempDirectory();
            var page = new ConfigHudGeneralViewModel(new ConfigHudGeneral().Load());
            page.HideHudIfFolded = true;
            // Zero is below the allowed gap and comes back as 3.
            page.GapBetweenStatsY = 0;

            page.SaveIfChanged();

            var saved = new ConfigHudGeneral().Load();
            Assert.True(saved.HideHudIfFolded);
            Assert.Equal(3, saved.GapBetweenStatsY);
        }

        [Fact]
        public void UnchangedPageWritesNoFile()
        {
            using var dir = new TempDirectory();

            // The defaults are loaded and left unchanged, so no settings file may appear.
            new ConfigNotesIconViewModel(new ConfigNotesIcon().Load()).SaveIfChanged();

            Assert.False(File.Exists(ConfigNotesIcon.FilePath));
        }

        [Fact]
        public void ImportFromSideTrackerIsSavedOffWithoutADatabaseName()
        {
            using var dir = new TempDirectory();
            var page = new ConfigAutoImportViewModel(new ConfigAutoImport().Load());
            page.EnableArchive = true;
            // Asked for, but saved off, since no side tracker database name is set.
            page.EnableImportFromSideTracker = true;

            page.SaveIfChanged();

            var saved = new ConfigAutoImport().Load();
            Assert.True(saved.EnableArchive);
            Assert.False(saved.EnableImportFromSideTracker);
        }
    }
}
