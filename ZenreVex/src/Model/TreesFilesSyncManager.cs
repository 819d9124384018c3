using System.IO;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Keeps the files alike with the trees of T: an entity added to a folder gets its file there
    /// when it has none, plain or locked.
    /// </summary>
    public class TreesFilesSyncManager<T> : ITreeItemObserver where T : MultiEntity
    {
        public void OnItemAdded(string folderPath, MultiEntity item)
        {
            var path = Path.Combine(folderPath, item.Id + PathsProvider.GetExtension<T>());
            // An entity of a pack has its encrypted file there and gets no plain copy.
            if (!File.Exists(path) && !File.Exists(Path.Combine(folderPath, item.Id + PathsProvider.GetExtensionLocked<T>())))
                new SaveLoadObjectProto().SaveObject(path, (T)item);
        }
    }
}
