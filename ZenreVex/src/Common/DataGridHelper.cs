/*
 * Attached properties that let bindings drive a WPF DataGrid. One copies an observable column
 * collection into the grid's Columns and keeps them in step. Another routes header clicks through
 * a per-column ICustomSorter on a ListCollectionView. A third sorts descending by a column picked
 * through a string id. Setting SortingColumnId sorts at once and starts listening for ItemsSource
 * changes so a new source is sorted again. That listener is dropped on Unloaded and restored on
 * Loaded, with a bool attached flag marking whether it is present.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZenreVex.Common
{
    public class DataGridHelper
    {
        #region Observable Columns

        /// <summary>
        /// Holds the collection whose contents the grid's Columns copy; the change callback does
        /// the copying and then follows the collection's later changes.
        /// </summary>
        public static readonly DependencyProperty BindableColumnsProperty =
           DependencyProperty.RegisterAttached("BindableColumns", typeof(ObservableCollection<DataGridColumn>),
           typeof(DataGridHelper),
           new UIPropertyMetadata(new ObservableCollection<DataGridColumn>(), OnBindableColumnsPropertyChanged));

        public static void SetBindableColumns(DependencyObject element, ObservableCollection<DataGridColumn> value)
        {
            element.SetValue(BindableColumnsProperty, value);
        }

        public static ObservableCollection<DataGridColumn> GetBindableColumns(DependencyObject element)
        {
            return (ObservableCollection<DataGridColumn>)element.GetValue(BindableColumnsProperty);
        }

        /// <summary>
        /// Clears the grid's columns, adds each column of the new collection in order, then replays
        /// every later change on the grid: Replace sets the same index, Remove removes by
        /// reference, Reset clears and adds any NewItems, Add appends at the end, and Move moves
        /// from the old to the new index. A null new value leaves the grid with no columns.
        /// </summary>
        private static void OnBindableColumnsPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            DataGrid dataGrid = o as DataGrid;

            var columns = e.NewValue as ObservableCollection<DataGridColumn>;
            dataGrid.Columns.Clear();

            if (columns == null)
            {
                return;
            }

            foreach (var item in columns)
            {
                dataGrid.Columns.Add(item);
            }

            columns.CollectionChanged += (sender, e2) =>
            {
                if (e2.Action == NotifyCollectionChangedAction.Replace)
                    dataGrid.Columns[e2.NewStartingIndex] = e2.NewItems[0] as DataGridColumn;
                else if (e2.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (var item in e2.OldItems)
                    {
                        dataGrid.Columns.Remove(item as DataGridColumn);
                    }
                }
                else if (e2.Action == NotifyCollectionChangedAction.Reset)
                {
                    dataGrid.Columns.Clear();

                    if (e2.NewItems != null)
                    {
                        foreach (var item in e2.NewItems)
                        {
                            dataGrid.Columns.Add(item as DataGridColumn);
                        }
                    }
                }
                else if (e2.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e2.NewItems)
                    {
                        dataGrid.Columns.Add(item as DataGridColumn);
                    }
                }
                else if (e2.Action == NotifyCollectionChangedAction.Move)
                {
                    dataGrid.Columns.Move(e2.OldStartingIndex, e2.NewStartingIndex);
                }
            };
        }

        #endregion

        #region multiple sort directions

        /// <summary>
        /// Per-column comparer read by on_data_grid_sorting; a column without one keeps the
        /// DataGrid's built-in sorting.
        /// </summary>
        public static readonly DependencyProperty CustomSorterProperty =
            DependencyProperty.RegisterAttached("CustomSorter", typeof(ICustomSorter), typeof(DataGridHelper));

        public static ICustomSorter GetCustomSorter(DataGridColumn gridColumn)
        {
            return (ICustomSorter)gridColumn.GetValue(CustomSorterProperty);
        }

        public static void SetCustomSorter(DataGridColumn gridColumn, ICustomSorter value)
        {
            gridColumn.SetValue(CustomSorterProperty, value);
        }

        /// <summary>
        /// Turning this on subscribes the grid's Sorting event to on_data_grid_sorting; any other
        /// change, including on to off, unsubscribes it.
        /// </summary>
        public static readonly DependencyProperty AllowCustomSortProperty =
            DependencyProperty.RegisterAttached("AllowCustomSort", typeof(bool), typeof(DataGridHelper),
            new UIPropertyMetadata(false, on_allow_custom_sort_changed));


        public static bool GetAllowCustomSort(DataGrid grid)
        {
            return (bool)grid.GetValue(AllowCustomSortProperty);
        }

        public static void SetAllowCustomSort(DataGrid grid, bool value)
        {
            grid.SetValue(AllowCustomSortProperty, value);
        }

        private static void on_allow_custom_sort_changed(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            DataGrid dataGrid = o as DataGrid;
            if (dataGrid == null) return;

            bool oldValue = (bool)e.OldValue,
                 newValue = (bool)e.NewValue;

            if (!oldValue && newValue)
            {
                dataGrid.Sorting += new DataGridSortingEventHandler(on_data_grid_sorting);
            }
            else
            {
                dataGrid.Sorting -= new DataGridSortingEventHandler(on_data_grid_sorting);
            }
        }

        /// <summary>
        /// Runs on a header click. If the column has an ICustomSorter, setting Handled cancels the
        /// built-in sort and the direction flips. The new direction goes to both the column arrow
        /// and the comparer, which is then set as the view's CustomSort so the view re-sorts with
        /// it.
        /// </summary>
        private static void on_data_grid_sorting(object sender, DataGridSortingEventArgs e)
        {
            DataGrid grid = sender as DataGrid;
            if (grid == null || !GetAllowCustomSort(grid)) return;

            // The bound view, it will support custom sorting because its CustomSort property.
            ListCollectionView lcv = grid.ItemsSource as ListCollectionView;

            // Throw the exception if the requisites doesn't match
            if (lcv == null) throw new Exception("The DataGrid's ItemsSource property must be of type, ListCollectionView");

            // The ItemsSource check above runs first, so a grid whose source is not a
            // ListCollectionView throws even on a column with no comparer.
            ICustomSorter comparer = GetCustomSorter( e.Column);
            if (comparer == null) return;
            e.Handled = true;

            ListSortDirection? direction = e.Column.SortDirection;
            // Example: the first click on an unsorted column turns null into Ascending, the second
            // turns Ascending into Descending, and the third goes back to Ascending.
            direction = (direction == ListSortDirection.Ascending) ? ListSortDirection.Descending : ListSortDirection.Ascending;

            e.Column.SortDirection = comparer.SortDirection = direction.Value;

            // Apply custom sorting to the custom view
            lcv.CustomSort = comparer;
        }

        /// <summary>
        /// String id put on columns so SortingColumnId can name the column to sort by; DoSorting
        /// matches ids with ordinal string equality.
        /// </summary>
        public static readonly DependencyProperty ColumnIdProperty =
               DependencyProperty.RegisterAttached("ColumnId", typeof(string), typeof(DataGridHelper),
               new PropertyMetadata(null));

        public static string GetColumnId(DependencyObject obj)
        {
            return (string)obj.GetValue(ColumnIdProperty);
        }

        public static void SetColumnId(DependencyObject obj, string value)
        {
            obj.SetValue(ColumnIdProperty, value);
        }

        /// <summary>
        /// Set on the grid to name the column to sort descending; its callback sorts at once and
        /// hooks ItemsSource changes so later sources are sorted the same way.
        /// </summary>
        public static readonly DependencyProperty SortingColumnIdProperty =
              DependencyProperty.RegisterAttached("SortingColumnId", typeof(string), typeof(DataGridHelper),
              new FrameworkPropertyMetadata(null, OnSortingColumnIdChanged));
        
        public static string GetSortingColumnId(DependencyObject obj)
        {
            return (string)obj.GetValue(SortingColumnIdProperty);
        }

        public static void SetSortingColumnId(DependencyObject obj, string value)
        {
            obj.SetValue(SortingColumnIdProperty, value);
        }

        /// <summary>
        /// Marks whether OnItemsSourceChanged is attached through the ItemsSource descriptor, so
        /// the subscribe and unsubscribe paths never add it twice or remove it when absent.
        /// </summary>
        public static readonly DependencyProperty SubscribedOnItemsChangedProperty =
              DependencyProperty.RegisterAttached("SubscribedOnItemsChanged", typeof(bool), typeof(DataGridHelper),
              new PropertyMetadata(false));

        public static bool GetSubscribedOnItemsChanged(DependencyObject obj)
        {
            return (bool)obj.GetValue(SubscribedOnItemsChangedProperty);
        }

        public static void SetSubscribedOnItemsChanged(DependencyObject obj, bool value)
        {
            obj.SetValue(SubscribedOnItemsChangedProperty, value);
        }

        /// <summary>
        /// When false, DoSorting still clears the SortDescriptions and sets the column arrow but
        /// adds no SortDescription.
        /// </summary>
        public static readonly DependencyProperty ToSortInUIThreadProperty =
            DependencyProperty.RegisterAttached("ToSortInUIThread", typeof(bool), typeof(DataGridHelper),
            new PropertyMetadata(true));

        public static bool GetToSortInUIThread(DependencyObject obj)
        {
            return (bool)obj.GetValue(ToSortInUIThreadProperty);
        }

        public static void SetToSortInUIThread(DependencyObject obj, bool value)
        {
            obj.SetValue(ToSortInUIThreadProperty, value);
        }

        /// <summary>
        /// Casts obj to DataGrid, so the property is only for grids. The first time, it attaches
        /// the ItemsSource listener and the Loaded and Unloaded handlers, then sorts by the new id
        /// when it differs from the old one.
        /// </summary>
        private static void OnSortingColumnIdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            DataGrid element = (DataGrid)obj;

            if (!GetSubscribedOnItemsChanged(element))
            {
                DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(System.Windows.Controls.ItemsControl.ItemsSourceProperty, typeof(DataGrid));

                if (dpd != null)
                {
                    // The descriptor keeps a strong reference to the grid while this handler stays
                    // attached, so it is removed on Unloaded and attached again on Loaded.
                    dpd.AddValueChanged(element, OnItemsSourceChanged);
                    // Removing before adding keeps one handler each when this block runs again, as
                    // it does if the id changes after an unload cleared the flag.
                    element.Unloaded -= OnGridUnloaded;
                    element.Unloaded += OnGridUnloaded;
                    element.Loaded -= OnGridLoaded;
                    element.Loaded += OnGridLoaded;
                }

                SetSubscribedOnItemsChanged(element, true);
            }

            if (e.OldValue != e.NewValue)
            {
                DoSorting((DataGrid)obj, (string)e.NewValue);
            }
        }

        /// <summary>
        /// Detaches the listener, clears the flag and stores the current ItemsSource so
        /// OnGridLoaded can tell whether the source changed meanwhile.
        /// </summary>
        private static void OnGridUnloaded(object sender, RoutedEventArgs e)
        {
            DataGrid element = (DataGrid)sender;
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(System.Windows.Controls.ItemsControl.ItemsSourceProperty, typeof(DataGrid));
            if (dpd != null && GetSubscribedOnItemsChanged(element))
            {
                dpd.RemoveValueChanged(element, OnItemsSourceChanged);
                SetSubscribedOnItemsChanged(element, false);
                element.SetValue(UnloadedItemsSourceProperty, element.ItemsSource);
            }
        }

        /// <summary>
        /// The ItemsSource held when the listener was removed, so a change made while unloaded
        /// still sorts again on Loaded.
        /// </summary>
        private static readonly DependencyProperty UnloadedItemsSourceProperty =
              DependencyProperty.RegisterAttached("UnloadedItemsSource", typeof(object), typeof(DataGridHelper),
              new PropertyMetadata(null));

        /// <summary>
        /// Reattaches only when the listener is absent; right after a first-time subscription the
        /// flag is already true and this does nothing. If the ItemsSource reference differs from
        /// the one stored on unload, it sorts again, then drops the stored reference.
        /// </summary>
        private static void OnGridLoaded(object sender, RoutedEventArgs e)
        {
            DataGrid element = (DataGrid)sender;
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(System.Windows.Controls.ItemsControl.ItemsSourceProperty, typeof(DataGrid));
            if (dpd != null && !GetSubscribedOnItemsChanged(element))
            {
                dpd.AddValueChanged(element, OnItemsSourceChanged);
                SetSubscribedOnItemsChanged(element, true);
                if (element.ItemsSource != element.GetValue(UnloadedItemsSourceProperty))
                {
                    OnItemsSourceChanged(element, EventArgs.Empty);
                }
                element.ClearValue(UnloadedItemsSourceProperty);
            }
        }

        /// <summary>
        /// Applies the current SortingColumnId to the new items; nothing happens while no id is
        /// set.
        /// </summary>
        private static void OnItemsSourceChanged(object sender, EventArgs e)
        {
            DataGrid element = (DataGrid)sender;

            if (GetSortingColumnId(element) != null)
            {
                DoSorting((DataGrid)sender, GetSortingColumnId(element));
            }
        }

        /// <summary>
        /// Clears every SortDescription, then walks all columns: a column whose ColumnId equals
        /// columnId gets a descending arrow and, when ToSortInUIThread is true, a descending
        /// SortDescription on its SortMemberPath; every other column loses its arrow. Example: with
        /// ids a and b and columnId b, column a gets null and column b gets Descending. A null
        /// columnId matches each column with no ColumnId.
        /// </summary>
        private static void DoSorting(DataGrid dataGrid, string columnId)
        {
            dataGrid.Items.SortDescriptions.Clear();

            foreach (var column in dataGrid.Columns)
            {
                if (GetColumnId(column) == columnId)
                {
                    if (GetToSortInUIThread(dataGrid))
                    {
                        dataGrid.Items.SortDescriptions.Add(new SortDescription(column.SortMemberPath, ListSortDirection.Descending));
                    }

                    column.SortDirection = ListSortDirection.Descending;
                }
                else
                {
                    column.SortDirection = null;
                }
            }
        }

        #endregion

    }
}
