using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content edited as its model alone (notes icon, hands counter, nickname, win rate,
    /// postflop diagram): the model is kept and stored as it is.
    /// </summary>
    public class CellContentViewModel<T> : ViewModelBase<T> where T : ProtoObject
    {
        public readonly UndoRedoManager UndoRedoManager;

        public CellContentViewModel(T model, UndoRedoManager undoRedoManager, object parent)
            : base(model, true, parent)
        {
            UndoRedoManager = undoRedoManager;
        }

        /// <summary>
        /// The font of a content model that has one: its own, or the default font, which new
        /// content takes as its own.
        /// </summary>
        protected static TemplatableViewModel<FontOptions, FontOptionsViewModel> CreateFontOptions(FontOptions font, UndoRedoManager undoRedoManager)
        {
            return new TemplatableViewModel<FontOptions, FontOptionsViewModel>(
                new Templatable<FontOptions>(font ?? FontOptions.Default.Clone()), x => new FontOptionsViewModel(x), undoRedoManager);
        }
    }
}
