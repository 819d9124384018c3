using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A cell's text, edited in place. Its alignment is the cell's, set through the cell's alignment
    /// dialog.
    /// </summary>
    public class TextCellContentViewModel : ViewModelBase<TextCellContent>, IHasTemplatableFontOptionsViewModel, IHasAlignment, IHasEditableMode
    {
        public readonly UndoRedoManager UndoRedoManager;

        private readonly bool applyDefaultFont;
        private string text;
        private bool isInEditMode;
        private string editableCharBuf;
        private TemplatableViewModel<FontOptions, FontOptionsViewModel> fontOptions;
        private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Stretch;
        private VerticalAlignment verticalAlignment = VerticalAlignment.Stretch;

        /// <param name="applyDefaultFont">True for new text: it takes the default font as its own.
        /// Loaded text without a font is shown in the default font and stored without one.</param>
        public TextCellContentViewModel(TextCellContent model, UndoRedoManager undoRedoManager, object parent, bool applyDefaultFont = false)
            : base(model, false, parent)
        {
            UndoRedoManager = undoRedoManager;
            this.applyDefaultFont = applyDefaultFont;
            if (parent is StatsTableCellViewModel cell && cell.Model != null)
            {
                horizontalAlignment = cell.Model.HorizontalAlignment;
                verticalAlignment = cell.Model.VerticalAlignment;
            }
            SetModel(model);
        }

        /// <summary>
        /// A change made in the editor is one undo step.
        /// </summary>
        public string Text
        {
            get => text;
            set
            {
                if (text == value)
                    return;
                var textBuf = text;
                UndoRedoManager?.Push<TextCellContentViewModel>(x => x.Text = textBuf, this, "Text");
                text = value;
                RaisePropertyChanged(nameof(Text));
            }
        }

        public bool IsInEditMode
        {
            get => isInEditMode;
            set
            {
                isInEditMode = value;
                RaisePropertyChanged(nameof(IsInEditMode));
            }
        }

        /// <summary>
        /// The character typed on the cell that started editing; the text box appends it and clears
        /// it.
        /// </summary>
        public string EditableCharBuf
        {
            get => editableCharBuf;
            set
            {
                editableCharBuf = value;
                RaisePropertyChanged(nameof(EditableCharBuf));
            }
        }

        public TemplatableViewModel<FontOptions, FontOptionsViewModel> FontOptions
        {
            get => fontOptions;
            private set
            {
                fontOptions = value;
                RaisePropertyChanged(nameof(FontOptions));
            }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get => horizontalAlignment;
            set
            {
                horizontalAlignment = value;
                RaisePropertyChanged(nameof(HorizontalAlignment));
            }
        }

        public VerticalAlignment VerticalAlignment
        {
            get => verticalAlignment;
            set
            {
                verticalAlignment = value;
                RaisePropertyChanged(nameof(VerticalAlignment));
            }
        }

        public override void SetModel(TextCellContent model)
        {
            text = model.Text;
            RaisePropertyChanged(nameof(Text));
            FontOptions = FontOptionsViewModel.CreateTemplatable(model.FontOptions, UndoRedoManager);
        }

        public override TextCellContent GetModel(TextCellContent model)
        {
            model.Text = Text;
            if (model.FontOptions != null || applyDefaultFont || FontOptions.TemplateId != 0)
                model.FontOptions = FontOptions.GetModel().Value;
            return model;
        }

        /// <summary>
        /// Text keeps no paddings of its own.
        /// </summary>
        public void ResetPaddings()
        {
        }

        /// <summary>
        /// Two texts are equal when they read the same, so cells with the same (or no) text can be
        /// merged.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is TextCellContentViewModel other && (other.Text ?? string.Empty) == (Text ?? string.Empty);
        }

        public override int GetHashCode()
        {
            return (Text ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
