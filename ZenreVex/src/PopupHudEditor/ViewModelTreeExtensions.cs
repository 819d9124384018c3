using System.Collections.Generic;
using System.Windows;
using Common;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Walks the editor's tree of view models: up through the parents, down through the children.
    /// </summary>
    public static class ViewModelTreeExtensions
    {
        /// <summary>
        /// The parents of the view model, nearest first.
        /// </summary>
        public static IEnumerable<object> GetAllParents(this ViewModelBase viewModel)
        {
            object parent = viewModel.Parent;
            while (parent != null)
            {
                yield return parent;
                parent = (parent as IHasParent)?.Parent;
            }
        }

        /// <summary>
        /// The children of the item and theirs, at any depth.
        /// </summary>
        public static IEnumerable<object> GetAllChildren(this IParent item)
        {
            foreach (object child in item.GetChildren())
            {
                if (child == null)
                    continue;
                yield return child;
                if (child is IParent parent)
                {
                    foreach (object grandChild in parent.GetAllChildren())
                        yield return grandChild;
                }
            }
        }

        /// <summary>
        /// The centre of the rectangle.
        /// </summary>
        extension(RectViewModel rect)
        {
            public Point Center => new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        /// <summary>
        /// Empties the cell holding the content: it gets blank text, as one undoable step.
        /// </summary>
        public static void Clear(this ViewModelBase content)
        {
            if (content.Parent is StatsTableCellViewModel cell)
                cell.SetTextContent(string.Empty);
        }
    }
}
