using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Passes what a tree reports on to the manager that keeps the trees alike and to the one
    /// that keeps the files alike.
    /// </summary>
    public class TreeItemObserverProxy : ITreeItemObserver
    {
        private readonly ITreeItemObserver _treesObserver;
        private readonly ITreeItemObserver _filesObserver;

        public TreeItemObserverProxy(ITreeItemObserver treesObserver, ITreeItemObserver filesObserver)
        {
            _treesObserver = treesObserver;
            _filesObserver = filesObserver;
        }

        public void OnItemAdded(string folderPath, MultiEntity item)
        {
            _treesObserver.OnItemAdded(folderPath, item);
            _filesObserver.OnItemAdded(folderPath, item);
        }
    }
}
