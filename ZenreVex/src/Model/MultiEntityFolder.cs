using System.Collections.Generic;
using System.Linq;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A folder of an entity tree: its subfolders and the entities whose files lie in it.
    /// </summary>
    public class MultiEntityFolder<T> where T : MultiEntity
    {
        public readonly string Path;
        public readonly List<MultiEntityFolder<T>> Folders = new List<MultiEntityFolder<T>>();
        public readonly List<T> Entities = new List<T>();

        public MultiEntityFolder(string path)
        {
            Path = path;
        }

        /// <summary>
        /// The entities of this folder and of all folders below it.
        /// </summary>
        public IEnumerable<T> GetAllEntities()
        {
            return Entities.Concat(Folders.SelectMany(x => x.GetAllEntities()));
        }
    }
}
