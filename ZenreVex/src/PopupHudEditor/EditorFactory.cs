using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Makes the editor's view model of a stored content: a cell's content or a stat page item's.
    /// </summary>
    public static class EditorFactory
    {
        /// <summary>
        /// Picks the view model by the content's runtime type. The first matching case wins, so a
        /// derived type must stay above its base.
        /// </summary>
        public static ViewModelBase GetViewModel(object content, UndoRedoManager undoRedoManager, object parent)
        {
            // Null content matches no typed case and falls to the default, which wraps a null
            // model. Content that is not a ProtoObject throws InvalidCastException there.
            switch (content)
            {
                case CashWinRateCellContent cashWinRate:
                    return new CashWinRateContentViewModel(cashWinRate, undoRedoManager, parent, false);
                case TextCellContent text:
                    return new TextCellContentViewModel(text, undoRedoManager, parent);
                // StatCellContent matches only with this exact type argument. Stat content of any
                // other type goes to the default.
                case StatCellContent<Filter> filter:
                    return new FilterCellContentViewModel(filter, undoRedoManager, parent);
                case StatCellContent<ExpressionStat> expressionStat:
                    return new ExpressionStatCellContentViewModel(expressionStat, undoRedoManager, parent);
                // A badge, a popup and a notes container get no undo manager, so their edits do
                // not go through it.
                case BadgeCellContent badge:
                    return new BadgeCellContentViewModel(badge, false, parent);
                case HandsCounterCellContent handsCounter:
                    return new HandsCounterCellContentViewModel(handsCounter, undoRedoManager, parent);
                case NicknameCellContent nickname:
                    return new NicknameCellContentViewModel(nickname, undoRedoManager, parent, false);
                case NotesIconCellContent notesIcon:
                    return new NotesIconCellContentViewModel(notesIcon, undoRedoManager, parent);
                case PostflopDiagramCellContent postflopDiagram:
                    // For this content the parent comes before the undo manager.
                    return new PostflopDiagramCellContentViewModel(postflopDiagram, parent, undoRedoManager, false);
                case StatsTable statsTable:
                    return new StatsTableViewModel(statsTable, undoRedoManager, parent);
                case PreflopDiagramOptions preflopDiagram:
                    return new PreflopDiagramViewModel(preflopDiagram, parent, undoRedoManager);
                case Popup popup:
                    return new PopupViewModel(popup, parent);
                case NotesContainer notesContainer:
                    return new NotesContainerViewModel(notesContainer, parent);
                default:
                    // Other content (a hands container) has nothing to edit and is kept as it is.
                    return new CellContentViewModel<ProtoObject>((ProtoObject)content, undoRedoManager, parent);
            }
        }
    }
}
