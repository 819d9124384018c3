using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The entities of one kind, each kept in a file of its own named by its id and the
    /// extension.
    /// </summary>
    public class Repository<T> where T : MultiEntity
    {
        private readonly ISaveLoadObjectService _saveLoadService;
        private readonly string _directory;
        private readonly string _extension;

        /// <summary>
        /// Where the files of deleted entities go; no entity is deleted through the repository
        /// yet.
        /// </summary>
        private readonly string _binDirectory;

        public readonly List<T> ListObjects = new List<T>();

        public Repository(ISaveLoadObjectService saveLoadService, string directory, string extension, string binDirectory)
        {
            _saveLoadService = saveLoadService;
            _directory = directory;
            _extension = extension;
            _binDirectory = binDirectory;
        }

        /// <summary>
        /// Reads every file with the extension in the directory, and in its subdirectories when
        /// asked, and the encrypted pack files with the locked extension; files that can't be read
        /// are left out. Each entity's PathDirectory is the folder of its file. A missing directory
        /// gives an empty repository.
        /// </summary>
        public Repository<T> Load(bool includeSubDirectories = false)
        {
            ListObjects.Clear();
            if (!Directory.Exists(_directory))
                return this;

            var searchOption = includeSubDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            var lockedExtension = PathsProvider.GetExtensionLocked(_extension);
            foreach (var path in Directory.GetFiles(_directory, "*" + _extension, searchOption)
                         .Concat(Directory.GetFiles(_directory, "*" + lockedExtension, searchOption)))
            {
                var entity = path.EndsWith(lockedExtension) ? PacksProvider.TryLoadLocked<T>(path) : _saveLoadService.TryLoadObject<T>(path);
                if (entity == null)
                    continue;
                entity.PathDirectory = Path.GetDirectoryName(path);
                ListObjects.Add(entity);
            }
            return this;
        }

        public T GetById(int id)
        {
            return ListObjects.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// The first entity with exactly this name, or null.
        /// </summary>
        public T GetByName(string name)
        {
            return ListObjects.FirstOrDefault(x => x.Name == name);
        }

        public T FindOrThrow(string name)
        {
            var entity = GetByName(name);
            if (entity == null)
                throw new InvalidOperationException($"{typeof(T).Name} \"{name}\" not found");
            return entity;
        }

        /// <summary>
        /// Writes the entity's file, in the folder it came from or else in the repository's
        /// directory, and keeps the entity in the list in place of any other with its id.
        /// </summary>
        public void Save(T entity)
        {
            if (entity.PathDirectory == null)
                entity.PathDirectory = _directory;
            _saveLoadService.SaveObject(Path.Combine(entity.PathDirectory, entity.Id + _extension), entity);

            var index = ListObjects.FindIndex(x => x.Id == entity.Id);
            if (index < 0)
                ListObjects.Add(entity);
            else
                ListObjects[index] = entity;
        }

        /// <summary>
        /// Takes the matching entities out of the list and returns them; their files stay.
        /// </summary>
        public List<T> RemoveObjects(Func<T, bool> predicate)
        {
            var removed = ListObjects.Where(predicate).ToList();
            ListObjects.RemoveAll(x => removed.Contains(x));
            return removed;
        }
    }
}
