using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The logic of one element of a view built in code: it makes its element (the root view),
    /// places the elements of its logical children in it, and says when the element needs to be
    /// made again. ManualTreeHelper turns a tree of these into elements and keeps it up to date.
    /// </summary>
    public class FrameworkElementLogical
    {
        /// <summary>The element made for this logic; null until the tree is built.</summary>
        public FrameworkElement RootView;

        /// <summary>Set when the element no longer shows the data; the next tree update remakes it.</summary>
        public bool RequiresUpdate;

        /// <summary>Set once this logic is taken out of its parent's children.</summary>
        public bool IsRemovedFromVisualTree;

        public readonly LogicalChildren Children;

        public Thickness Margin;
        public HorizontalAlignment HorizontalAlignment = HorizontalAlignment.Stretch;
        public VerticalAlignment VerticalAlignment = VerticalAlignment.Stretch;
        public double MinWidth;
        public double MinHeight;

        /// <summary>The place of the element in a grid.</summary>
        public int Column;
        public int Row;
        public int ColumnSpan = 1;
        public int RowSpan = 1;

        public FrameworkElementLogical()
        {
            Children = new LogicalChildren();
        }

        public virtual FrameworkElement GetRootView()
        {
            throw new NotSupportedException(GetType().Name + " makes no element");
        }

        /// <summary>
        /// Makes the element show the current data; returns the element to show, which may be a
        /// new one.
        /// </summary>
        public virtual FrameworkElement UpdateRootView(FrameworkElement rootView)
        {
            return rootView;
        }

        public virtual void AddChild(FrameworkElement rootView, FrameworkElement child)
        {
            ((Panel)rootView).Children.Add(child);
        }

        public virtual void RemoveChild(FrameworkElement rootView, FrameworkElement child)
        {
            ((Panel)rootView).Children.Remove(child);
        }

        /// <summary>
        /// The elements of the children shown in the root view.
        /// </summary>
        public virtual IEnumerable<FrameworkElement> GetChildrenViews(FrameworkElement rootView)
        {
            return Children.Where(x => x.RootView != null).Select(x => x.RootView);
        }

        public void AddLogicalChild(FrameworkElementLogical child)
        {
            Children.Add(child);
        }

        /// <summary>
        /// Gives the element this logic's margin, alignment, minimum size and grid place.
        /// </summary>
        public T SetProperties<T>(T element) where T : FrameworkElement
        {
            element.Margin = Margin;
            element.HorizontalAlignment = HorizontalAlignment;
            element.VerticalAlignment = VerticalAlignment;
            element.MinWidth = MinWidth;
            element.MinHeight = MinHeight;
            Grid.SetColumn(element, Column);
            Grid.SetRow(element, Row);
            Grid.SetColumnSpan(element, Math.Max(1, ColumnSpan));
            Grid.SetRowSpan(element, Math.Max(1, RowSpan));
            return element;
        }

        /// <summary>
        /// The children of a logic. A child taken out is marked removed and kept until the next
        /// tree update takes its element out of the view.
        /// </summary>
        public class LogicalChildren : Collection<FrameworkElementLogical>
        {
            public readonly List<FrameworkElementLogical> Removed = new List<FrameworkElementLogical>();

            protected override void InsertItem(int index, FrameworkElementLogical item)
            {
                item.IsRemovedFromVisualTree = false;
                Removed.Remove(item);
                base.InsertItem(index, item);
            }

            protected override void RemoveItem(int index)
            {
                var item = this[index];
                item.IsRemovedFromVisualTree = true;
                Removed.Add(item);
                base.RemoveItem(index);
            }

            protected override void ClearItems()
            {
                foreach (var item in this)
                {
                    item.IsRemovedFromVisualTree = true;
                    Removed.Add(item);
                }
                base.ClearItems();
            }
        }
    }

    public static class FrameworkElementLogicalExtensions
    {
        public static T SetColumnRow<T>(this T logical, int column, int row, int columnSpan = 1, int rowSpan = 1) where T : FrameworkElementLogical
        {
            logical.Column = column;
            logical.Row = row;
            logical.ColumnSpan = columnSpan;
            logical.RowSpan = rowSpan;
            return logical;
        }
    }
}
