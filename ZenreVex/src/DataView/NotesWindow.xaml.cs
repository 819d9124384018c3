using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Documents;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The notes on a player, written in a note box that takes hands dropped from his last hands
    /// listed below it; read from the player's notes file when opened and saved there when closed
    /// after a change.
    /// </summary>
    public partial class NotesWindow
    {
        private readonly PlayerNotesSaveLoad _saveLoad = new PlayerNotesSaveLoad();
        private readonly NoteDocumentConverter _converter;
        private readonly PlayerNotes _notes;

        /// <summary>
        /// How many of the player's last hands are listed below the note.
        /// </summary>
        private const int LastHandsCount = 100;

        public NotesWindow(NicknameRoom player, IEnumerable<NoteGroup> noteGroups)
        {
            InitializeComponent();
            LastHands.Content = new LastHandsDialogView(player, LastHandsCount, noteGroups);
            Title = player.Nickname;
            NoteBox.Heroname = ConfigHeronames.I.GetHeroname(player.Room);
            _converter = new NoteDocumentConverter(NoteBox.Heroname);
            _notes = _saveLoad.LoadNotes(player) ?? new PlayerNotes { Player = player };

            // Notes that only have their lines show one paragraph per line.
            var document = _notes.NoteBoxData != null ? _converter.Convert(_notes.NoteBoxData) : new FlowDocument();
            if (_notes.NoteBoxData == null)
                document.Blocks.AddRange(_notes.Notes.Select(x => new Paragraph(new Run(x))));
            NoteBox.SetDocument(document);
        }

        /// <summary>
        /// Keeps the lines of the note too, which the notes icon shows.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (!NoteBox.IsDirty) return;

            _notes.Notes = NoteBox.Document.Blocks.OfType<Paragraph>()
                .Select(x => new TextRange(x.ContentStart, x.ContentEnd).Text)
                .Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
            _notes.NoteBoxData = _converter.Convert(NoteBox.Document);
            _saveLoad.SaveNotes(_notes);
        }
    }
}
