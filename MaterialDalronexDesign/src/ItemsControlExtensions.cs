using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MaterialDalronexDesign
{
    public static class ItemsControlExtensions
    {
        /// <summary>
        /// True on an items control while MoveItem moves one of its items.
        /// </summary>
        public static readonly DependencyProperty IsMovingItemProperty =
            DependencyProperty.RegisterAttached("IsMovingItem", typeof(bool), typeof(ItemsControlExtensions), new PropertyMetadata(false));

        public static bool GetIsMovingItem(this DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMovingItemProperty);
        }

        /// <summary>
        /// Moves the item in the control's source, keeps it selected, and sends the selection
        /// marker of a material control to the slot the item lands in.
        /// </summary>
        public static void MoveItem(this ItemsControl itemsControl, int fromIndex, int toIndex, Rect finalSlotBounds)
        {
            if (fromIndex == toIndex) return;
            var items = (IList)itemsControl.ItemsSource ?? itemsControl.Items;
            var item = items[fromIndex];
            var wasSelected = (itemsControl as Selector)?.SelectedItem == item;
            itemsControl.SetValue(IsMovingItemProperty, true);
            items.RemoveAt(fromIndex);
            items.Insert(toIndex, item);
            if (wasSelected) ((Selector)itemsControl).SelectedItem = item;
            itemsControl.SetValue(IsMovingItemProperty, false);
            (itemsControl as IMaterialItemsControl)?.AnimateSelectionMarker(finalSlotBounds);
        }
    }
}
