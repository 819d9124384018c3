/*
 * Tests the conversion of old notes and the colour-marker dialog, each in a fresh TempDirectory so
 * that saved files stay within the test. Results are always checked through new instances, which
 * read what was saved rather than what is held in memory. Closing the dialog is what saves the
 * marker it shows, and a marker cleared in the dialog does not replace the one already saved.
 */
using System;
using System.IO;
using Common;
using ConvertFrom2_0Lib;
using ZenreVex.DataModel;
using ZenreVex.Database;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.Poker;
using Xunit;

namespace CalsaLia.Tests
{
    public class NotesTests
    {
        [Fact]
        public void NotesOfAPlayerAreSavedAndReadBack()
        {
            using var dir = new TempDirectory();
            var player = new NicknameRoom { Nickname = "villain", Room = Rooms.Pacific };
            // An old 2.0 note file: the conversion saves its notes in the current layout.
            new SaveLoadObjectXML().SaveObject(Path.Combine(Directory.CreateDirectory(dir.Path + "\\Notes").FullName, "villain.h2nnote"),
                new PlayerNotes { Player = player, Notes = { "calls too wide", "never bluffs river" } });
            // A note file that cannot be read is kept, not deleted with its notes unsaved.
            var unreadable = Path.Combine(dir.Path + "\\Notes", "broken.h2nnote");
            File.WriteAllText(unreadable, "not a note");

            // Converts every note file in the Notes folder, including the unreadable one.
            NotesConverter.ConvertAllNotes();

            // The notes are read back through the current loader, which proves they were saved in
            // the current layout.
            var notes = new PlayerNotesSaveLoad().LoadNotes(player);
            Assert.Equal(new[] { "calls too wide", "never bluffs river" }, notes.Notes);
            // The unreadable file is still there after the conversion.
            Assert.True(File.Exists(unreadable));
        }

        [Fact]
        public void ColorMarkerChosenInTheDialogIsSavedWhenItClosesAndShowsAgainWhenReopened()
        {
            using var dir = new TempDirectory();
            // The nickname holds a colon and must still save and load.
            var player = new NicknameRoom { Nickname = "fish:1", Room = Rooms.Pacific };
            var fish = new ColorMarker { Id = Guid.NewGuid(), Color = "#FF0000", Description = "fish" };
            var dialog = new ColorMarkerDialogViewModel(player, new GameTypeOption(), new ColorMarkersProvider());
            dialog.ColorMarker = fish;

            // Closing the dialog is what saves the chosen marker.
            dialog.OnParentWindowClosing();

            // A new dialog with a new provider can only show the marker if it was saved.
            var reopened = new ColorMarkerDialogViewModel(player, new GameTypeOption(), new ColorMarkersProvider());
            Assert.Equal((fish.Id, "#FF0000", "fish"), (reopened.ColorMarker.Id, reopened.ColorMarker.Color, reopened.ColorMarker.Description));
        }

        [Fact]
        public void ColorMarkerClearedInTheDialogKeepsTheSavedOne()
        {
            using var dir = new TempDirectory();
            var player = new NicknameRoom { Nickname = "reg", Room = Rooms.Pacific };
            var reg = new ColorMarker { Id = Guid.NewGuid(), Color = "#00FF00", IsReg = true };
            new ColorMarkersProvider().SetMarker(player, reg);
            var dialog = new ColorMarkerDialogViewModel(player, new GameTypeOption(), new ColorMarkersProvider());
            // Clearing the marker in the dialog must not remove the saved one when the dialog
            // closes.
            dialog.ColorMarker = null;

            dialog.OnParentWindowClosing();

            // A new provider still returns the marker that was saved before the dialog opened.
            Assert.Equal(reg.Id, new ColorMarkersProvider().GetMarker(player).Id);
        }
    }
}
