/*
 * Edits the auto-import settings of a ConfigAutoImport model: the watched folders, an archive
 * folder with its switch, and a side tracker database to import from. SetModel copies the model
 * into bindable properties, wrapping each folder path in a FolderModel and view model. GetModel
 * writes them back, turning those view models into plain path strings again. Side tracker values
 * are copied back only when one of them changed, and then the model's side tracker service is
 * reset. ChangeSideDatabaseCommand picks the side database through a dialog.
 */
using System.Linq;
using System.Windows.Input;
using Common;
using ZenreVex.Database;

namespace ZenreVex.Config
{
	public class ConfigAutoImportViewModel : ConfigViewModelBase<ConfigAutoImport>
	{
		private FoldersListViewModel _autoImportFolders;
		private FolderViewModel _archiveDirectory;
		private bool _enableArchive;
		private bool _enableImportFromSideTracker;
		private string _sideDatabaseName;

		public ServerConnection SideServerConnection;

		public ConfigAutoImportViewModel(ConfigAutoImport model, bool setModel = true, object parent = null) : base(model, setModel, parent)
		{
		}

		public override void SetModel(ConfigAutoImport model)
		{
			// Each stored path becomes a FolderModel, and the folder list gets its own new
			// UndoRedoManager, so undo history starts empty on every SetModel call.
			AutoImportFolders = new FoldersListViewModel(model.AutoImportFolders.Select(x => new FolderModel { Path = x }).ToList(), new ZenreVex.Common.UndoRedo.Zenmenia.UndoRedoManager());
			ArchiveDirectory = new FolderViewModel(new FolderModel { Path = model.ArchiveDirectory });
			EnableArchive = model.EnableArchive;
			EnableImportFromSideTracker = model.EnableImportFromSideTracker;
			SideDatabaseName = model.SideDatabaseName;
			// A null connection in the model is replaced by a new ServerConnection, so the
			// database dialog is always given an instance.
			SideServerConnection = model.SideServerConnection ?? new ServerConnection();
		}

		public override ConfigAutoImport GetModel(ConfigAutoImport model)
		{
			model.AutoImportFolders = AutoImportFolders.GetModel().Select(x => x.Path).ToList();
			model.ArchiveDirectory = ArchiveDirectory.GetModel().Path;
			model.EnableArchive = EnableArchive;
			// Equals(object, object) treats two nulls as equal and otherwise calls the
			// connection's own Equals. The service is reset only on a real change, so saving
			// unchanged settings keeps the current service.
			if (model.EnableImportFromSideTracker != EnableImportFromSideTracker ||
				model.SideDatabaseName != SideDatabaseName ||
				!Equals(model.SideServerConnection, SideServerConnection))
			{
				model.EnableImportFromSideTracker = EnableImportFromSideTracker;
				model.SideDatabaseName = SideDatabaseName;
				model.SideServerConnection = SideServerConnection;
				model.ResetSideTrackerService();
			}

			// This check runs on every save, not only after a change. A blank or whitespace name
			// such as "  " turns import off in the model even if the user ticked it, while this
			// view model's own flag stays ticked.
			if (string.IsNullOrWhiteSpace(SideDatabaseName) || model.SideServerConnection == null)
			{
				model.EnableImportFromSideTracker = false;
			}

			return model;
		}

		public FoldersListViewModel AutoImportFolders
		{
			get { return _autoImportFolders; }
			set
			{
				_autoImportFolders = value;
				RaisePropertyChanged("AutoImportFolders");
			}
		}

		public FolderViewModel ArchiveDirectory
		{
			get { return _archiveDirectory; }
			set
			{
				_archiveDirectory = value;
				RaisePropertyChanged("ArchiveDirectory");
			}
		}

		public bool EnableArchive
		{
			get { return _enableArchive; }
			set
			{
				_enableArchive = value;
				RaisePropertyChanged("EnableArchive");
			}
		}

		public bool EnableImportFromSideTracker
		{
			get { return _enableImportFromSideTracker; }
			set
			{
				_enableImportFromSideTracker = value;
				RaisePropertyChanged("EnableImportFromSideTracker");
			}
		}

		public string SideDatabaseName
		{
			get { return _sideDatabaseName; }
			set
			{
				_sideDatabaseName = value;
				RaisePropertyChanged("SideDatabaseName");
			}
		}

		/// <summary>
		/// A new RelayCommand is built on every read of this property. The dialog gets the current
		/// connection and name and is limited to the three database types combined as flags. A null
		/// result, as on cancel, leaves both values unchanged. The command can run only while
		/// EnableImportFromSideTracker is true.
		/// </summary>
		public ICommand ChangeSideDatabaseCommand => new RelayCommand(() =>
		{
			DatabaseDialogResult dialogResult = Workflow.Get<IDatabaseDialogService>().ShowDialog(SideServerConnection, DatabaseTypes.HM1 | DatabaseTypes.HM2 | DatabaseTypes.PT4, SideDatabaseName);

			if (dialogResult != null)
			{
				SideDatabaseName = dialogResult.DatabaseName;
				SideServerConnection = dialogResult.ServerConnection;
			}
		}, () => EnableImportFromSideTracker);
	}
}
