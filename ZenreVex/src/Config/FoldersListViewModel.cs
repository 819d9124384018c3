/*
 * Holds an editable list of folders, building a FolderViewModel for each FolderModel through the
 * factory passed to the base list.
 */
using System.Collections.Generic;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Common;

namespace ZenreVex.Config
{
    public class FoldersListViewModel : ListViewModel<FolderModel, FolderViewModel>
    {
        public FoldersListViewModel(List<FolderModel> folders, UndoRedoManager undoRedoManager)
            : base(folders, undoRedoManager, x => new FolderViewModel(x))
        {
        }

        /// <summary>
        /// An item is added only when a directory is chosen, and a null result returns without
        /// adding. No duplicate check is made here.
        /// </summary>
        public override void OnAddNewItemExecute()
        {
            var folderPath = Workflow.Get<IFileDialogs>().ChooseDirectory();
            if (folderPath == null)
            {
                return;
            }
            AddItem(new FolderViewModel(new FolderModel { Path = folderPath }));
        }
    }
}
