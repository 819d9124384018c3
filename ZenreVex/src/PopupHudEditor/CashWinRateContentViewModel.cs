using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content showing the player's cash win rate, in the positive or the negative colour.
    /// </summary>
    public class CashWinRateContentViewModel : CellContentViewModel<CashWinRateCellContent>, IHasTemplatableFontOptionsViewModel
    {
        /// <param name="isNew">True for content the user adds: it takes the default font as its own.</param>
        public CashWinRateContentViewModel(CashWinRateCellContent model, UndoRedoManager undoRedoManager, object parent, bool isNew)
            : base(model, undoRedoManager, parent)
        {
            if (isNew && model.FontOptions == null)
                model.FontOptions = global::ZenreVex.Common.FontOptions.Default.Clone();
            FontOptions = FontOptionsViewModel.CreateTemplatable(model.FontOptions, undoRedoManager);
        }

        public TemplatableViewModel<FontOptions, FontOptionsViewModel> FontOptions { get; }

        public override CashWinRateCellContent GetModel(CashWinRateCellContent model)
        {
            if (model.FontOptions != null || FontOptions.TemplateId != 0)
                model.FontOptions = FontOptions.GetModel().Value;
            return model;
        }

        /// <summary>
        /// The win rate keeps no paddings of its own.
        /// </summary>
        public void ResetPaddings()
        {
        }
    }
}
