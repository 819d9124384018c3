using System.IO;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Keeps the files alike with the trees of T: an entity added to a folder gets its file there
    /// when it has none.
    /// </summary>
    public class TreesFilesSyncManager<T> : ITreeItemObserver where T : MultiEntity
    {
        public void OnItemAdded(string folderPath, MultiEntity item)
        {
            var path = Path.Combine(folderPath, item.Id + PathsProvider.GetExtension<T>());
            if (!File.Exists(path))
                new SaveLoadObjectProto().SaveObject(path, (T)item);
        }
    }
}
