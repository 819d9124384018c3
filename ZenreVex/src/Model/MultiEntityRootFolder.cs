using System.IO;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Sujan;

namespace ZenreVex.Model
{
    /// <summary>
    /// The tree of the folder of T under Directories.Root, with the subfolders as they are on
    /// disk. Each entity put into the tree is reported to the observer.
    /// </summary>
    public class MultiEntityRootFolder<T> : MultiEntityFolder<T> where T : MultiEntity
    {
        private readonly string _extension = PathsProvider.GetExtension<T>();
        private readonly string _extensionLocked = PathsProvider.GetExtensionLocked<T>();
        private readonly ISaveLoadObjectService _saveLoadService = new SaveLoadObjectProto();

        /// <summary>
        /// For the edits of the tree; none is made through it yet.
        /// </summary>
        private readonly UndoRedoManager _undoRedoManager;
        private readonly ITreeItemObserver _observer;

        public MultiEntityRootFolder(string relativeDir, UndoRedoManager undoRedoManager, TreeItemObserverProxy observer)
            : base(Directories.Root + relativeDir)
        {
            _undoRedoManager = undoRedoManager;
            _observer = observer;
        }

        /// <summary>
        /// Reads the folders and the entity files anew, the encrypted pack files among them; files
        /// that can't be read are left out.
        /// </summary>
        public void LoadTree()
        {
            Folders.Clear();
            Entities.Clear();
            LoadFolder(this);
        }

        /// <summary>
        /// A repository of the folder with all entities of the tree.
        /// </summary>
        public Repository<T> LoadRepositoryFromRootFolder()
        {
            var repository = new Repository<T>(_saveLoadService, Path, _extension, Directories.Root + PathsProvider.BinDirectory);
            repository.ListObjects.AddRange(GetAllEntities());
            return repository;
        }

        public bool Contains(T entity)
        {
            return GetAllEntities().Contains(entity);
        }

        /// <summary>
        /// Puts the entity into the folder with the path, if the tree has it, without reporting it.
        /// </summary>
        public void AddEntity(string folderPath, T entity)
        {
            FindFolder(this, folderPath)?.Entities.Add(entity);
        }

        private void LoadFolder(MultiEntityFolder<T> folder)
        {
            if (!Directory.Exists(folder.Path))
                return;

            foreach (var directory in Directory.GetDirectories(folder.Path))
            {
                var subfolder = new MultiEntityFolder<T>(directory);
                folder.Folders.Add(subfolder);
                LoadFolder(subfolder);
            }

            // The encrypted pack files hold the locked entities of their pack.
            foreach (var file in Directory.GetFiles(folder.Path, "*" + _extension).Concat(Directory.GetFiles(folder.Path, "*" + _extensionLocked)))
            {
                var entity = file.EndsWith(_extensionLocked) ? PacksProvider.TryLoadLocked<T>(file) : _saveLoadService.TryLoadObject<T>(file);
                if (entity == null)
                    continue;
                entity.PathDirectory = folder.Path;
                folder.Entities.Add(entity);
                _observer.OnItemAdded(folder.Path, entity);
            }
        }

        private static MultiEntityFolder<T> FindFolder(MultiEntityFolder<T> folder, string path)
        {
            if (folder.Path == path)
                return folder;
            return folder.Folders.Select(x => FindFolder(x, path)).FirstOrDefault(x => x != null);
        }
    }
}
