using System.Collections.Generic;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Keeps the trees of T alike: an entity added to a folder of one tree is added to the same
    /// folder of every tree that lacks it.
    /// </summary>
    public class TreesSyncManager<T> : ITreeItemObserver where T : MultiEntity
    {
        private readonly List<MultiEntityRootFolder<T>> _trees = new List<MultiEntityRootFolder<T>>();

        public void Add(MultiEntityRootFolder<T> tree)
        {
            _trees.Add(tree);
        }

        public void OnItemAdded(string folderPath, MultiEntity item)
        {
            foreach (var tree in _trees)
            {
                if (!tree.Contains((T)item))
                    tree.AddEntity(folderPath, (T)item);
            }
        }
    }
}
