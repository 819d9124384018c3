using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content showing the nickname the user gave the player.
    /// </summary>
    public class NicknameCellContentViewModel : CellContentViewModel<NicknameCellContent>, IHasTemplatableFontOptionsViewModel
    {
        /// <param name="isNew">True for content the user adds: it takes the default font as its own.</param>
        public NicknameCellContentViewModel(NicknameCellContent model, UndoRedoManager undoRedoManager, object parent, bool isNew)
            : base(model, undoRedoManager, parent)
        {
            if (isNew && model.FontOptions == null)
                model.FontOptions = global::ZenreVex.Common.FontOptions.Default.Clone();
            FontOptions = FontOptionsViewModel.CreateTemplatable(model.FontOptions, undoRedoManager);
        }

        public TemplatableViewModel<FontOptions, FontOptionsViewModel> FontOptions { get; }

        public override NicknameCellContent GetModel(NicknameCellContent model)
        {
            if (model.FontOptions != null || FontOptions.TemplateId != 0)
                model.FontOptions = FontOptions.GetModel().Value;
            return model;
        }

        /// <summary>
        /// The nickname keeps no paddings of its own.
        /// </summary>
        public void ResetPaddings()
        {
        }
    }
}
