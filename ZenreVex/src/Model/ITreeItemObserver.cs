using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Told of the entities put into the folders of an entity tree.
    /// </summary>
    public interface ITreeItemObserver
    {
        void OnItemAdded(string folderPath, MultiEntity item);
    }
}
