using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// The font of a cell's content, as the cell views bind it (FontOptions.Value).
    /// </summary>
    public class FontOptionsViewModel : ViewModelBase<FontOptions>
    {
        public FontOptionsViewModel(FontOptions model)
            : base(model)
        {
        }

        /// <summary>
        /// The font of a content model: its own, or a copy of the default font when it has none.
        /// </summary>
        public static TemplatableViewModel<FontOptions, FontOptionsViewModel> CreateTemplatable(FontOptions font, UndoRedoManager undoRedoManager)
        {
            return new TemplatableViewModel<FontOptions, FontOptionsViewModel>(
                new Templatable<FontOptions>(font ?? FontOptions.Default.Clone()), x => new FontOptionsViewModel(x), undoRedoManager);
        }
    }
}
