using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The loaded entities of one type, each kept in a file of its own in one directory.
    /// </summary>
    public class Repository<T> where T : MultiEntity
    {
        private readonly ISaveLoadObjectService _saveLoadService;
        private readonly string _directory;
        private readonly string _extension;

        public List<T> ListObjects = new List<T>();

        public Repository(ISaveLoadObjectService saveLoadService, string directory, string extension)
        {
            _saveLoadService = saveLoadService;
            _directory = directory;
            _extension = extension;
        }

        public T GetById(int id)
        {
            return ListObjects.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Adds the entity when it is not listed yet and writes it to the file named by its id.
        /// </summary>
        public void SaveObject(T obj)
        {
            if (!ListObjects.Contains(obj))
                ListObjects.Add(obj);
            _saveLoadService.SaveObject(Path.Combine(_directory, obj.Id + _extension), obj);
        }
    }
}
