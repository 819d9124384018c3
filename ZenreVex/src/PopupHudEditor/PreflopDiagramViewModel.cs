using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A preflop diagram on a stat page: the filter whose hands it shows and its size.
    /// </summary>
    public class PreflopDiagramViewModel : ViewModelBase<PreflopDiagramOptions>, IFilterContainer
    {
        public readonly UndoRedoManager UndoRedoManager;

        public PreflopDiagramViewModel(PreflopDiagramOptions model, object parent, UndoRedoManager undoRedoManager)
            : base(model, true, parent)
        {
            UndoRedoManager = undoRedoManager;
        }

        public int FilterId
        {
            get => Model.FilterId;
            set
            {
                Model.FilterId = value;
                RaisePropertyChanged(nameof(FilterId));
            }
        }
    }
}
