using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatPageItemViewModel
    {
        public StatPageItemViewModel(StatPageItem model, ViewModelBase content, UndoRedoManager undoRedoManager, object parent)
            : base(model, false, parent)
        {
            UndoRedoManager = undoRedoManager;
            IdInPage = model.Guid;
            // Content is assigned after SetModel, so the view model passed in is the one that
            // remains.
            SetModel(model);
            Content = content;
            CopyPageItemCommand = new RelayCommand(CopyToBuffer);
        }
    }
}
