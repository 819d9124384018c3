using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Turns a tree of FrameworkElementLogical into elements, and brings the elements up to date
    /// with the logic afterwards without making the whole tree again.
    /// </summary>
    public static class ManualTreeHelper
    {
        /// <summary>
        /// Makes the element of the logic and, inside it, the elements of its children, and adds it
        /// to the parent when one is given. When toCancel says so, the children not yet made are
        /// left out.
        /// </summary>
        public static FrameworkElement BuildVisualTree(Panel parent, FrameworkElementLogical logical, Func<bool> toCancel)
        {
            var rootView = logical.SetProperties(logical.GetRootView());
            logical.RootView = rootView;
            logical.RequiresUpdate = false;
            logical.Children.Removed.Clear();

            foreach (var child in logical.Children.ToList())
            {
                if (toCancel != null && toCancel())
                    break;
                logical.AddChild(rootView, BuildVisualTree(null, child, toCancel));
            }

            if (parent != null)
                parent.Children.Add(rootView);
            return rootView;
        }

        /// <summary>
        /// Makes the given element the element of the logic and builds the elements of its
        /// children into it.
        /// </summary>
        public static void SetLogicalView(FrameworkElement rootView, FrameworkElementLogical logical)
        {
            logical.RootView = rootView;
            logical.RequiresUpdate = false;
            logical.Children.Removed.Clear();
            foreach (var child in logical.Children.ToList())
                logical.AddChild(rootView, BuildVisualTree(null, child, null));
        }

        /// <summary>
        /// Remakes the elements whose logic requires it, takes out the elements of removed
        /// children and makes those of added ones. When toCancel says so, the rest is left for a
        /// later update.
        /// </summary>
        public static void UpdateVisualTree(FrameworkElementLogical logical, Func<bool> toCancel)
        {
            UpdateVisualTree(null, logical, toCancel);
        }

        private static void UpdateVisualTree(FrameworkElementLogical parent, FrameworkElementLogical logical, Func<bool> toCancel)
        {
            if (logical.RootView == null || toCancel != null && toCancel())
                return;

            if (logical.RequiresUpdate)
            {
                logical.RequiresUpdate = false;
                var oldView = logical.RootView;
                var newView = logical.UpdateRootView(oldView);
                if (newView != oldView)
                {
                    logical.SetProperties(newView);
                    logical.RootView = newView;
                    // The elements of the children move into the new element.
                    foreach (var child in logical.Children.Where(x => x.RootView != null))
                    {
                        logical.RemoveChild(oldView, child.RootView);
                        logical.AddChild(newView, child.RootView);
                    }
                    ReplaceInParent(parent, oldView, newView);
                }
            }

            foreach (var removed in logical.Children.Removed)
            {
                if (removed.RootView != null)
                    logical.RemoveChild(logical.RootView, removed.RootView);
            }
            logical.Children.Removed.Clear();

            foreach (var child in logical.Children.ToList())
            {
                if (toCancel != null && toCancel())
                    return;
                if (child.RootView == null)
                    logical.AddChild(logical.RootView, BuildVisualTree(null, child, toCancel));
                else
                    UpdateVisualTree(logical, child, toCancel);
            }
        }

        private static void ReplaceInParent(FrameworkElementLogical parent, FrameworkElement oldView, FrameworkElement newView)
        {
            if (parent != null)
            {
                parent.RemoveChild(parent.RootView, oldView);
                parent.AddChild(parent.RootView, newView);
                return;
            }

            var panel = oldView.Parent as Panel;
            if (panel != null)
            {
                var index = panel.Children.IndexOf(oldView);
                panel.Children.RemoveAt(index);
                panel.Children.Insert(index, newView);
            }
        }
    }
}
