/*
 * Wraps one FolderModel path for binding. SetModel and GetModel copy Path in and out, and
 * ChangeCommand lets the user pick a new directory.
 */
using System.Windows.Input;
using Common;

namespace ZenreVex.Config
{
    public class FolderViewModel : ViewModelBase<FolderModel>
    {
        private string _path;

        public FolderViewModel(FolderModel model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(FolderModel model)
        {
            Path = model.Path;
        }

        public override FolderModel GetModel(FolderModel model)
        {
            model.Path = Path;
            return model;
        }

        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;
                RaisePropertyChanged("Path");
            }
        }

        /// <summary>
        /// A new command is built on every read. A null result from the directory chooser, as on a
        /// cancelled dialog, returns early and leaves Path unchanged.
        /// </summary>
        public ICommand ChangeCommand => new RelayCommand(() =>
        {
            var newFolderPathChooser = Workflow.Get<IFileDialogs>().ChooseDirectory();
            if (newFolderPathChooser == null)
                return;
            Path = newFolderPathChooser;
        });
    }
}
