/*
 * Wraps a NotesContainer and exposes its group title as the bindable NotesGroup. SetModel copies
 * the title in; GetModel writes it into the given model and returns that same instance.
 */
using Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public class NotesContainerViewModel : ViewModelBase<NotesContainer>
    {
        private string _notesGroup;

        public NotesContainerViewModel(NotesContainer model, object parent) : base(model, true, parent)
        {

        }

        public override void SetModel(NotesContainer model)
        {
            NotesGroup = model.NoteGroupTitle;
        }

        public override NotesContainer GetModel(NotesContainer model)
        {
            // Only the title is written back; the model's other members keep their current values.
            model.NoteGroupTitle = NotesGroup;
            return model;
        }
        public string NotesGroup { get => _notesGroup; set { _notesGroup = value; RaisePropertyChanged(); } }
    }
}
