/*
 * Extends DataGrid so the user's column layout (width, sort direction and display order) is
 * mirrored into a bindable ColumnInfo collection and can be restored from it. User actions flow
 * outward: sort changes and column reorders rebuild the collection at once, while width changes
 * only raise a flag that is acted on at the next left mouse button release. A new collection
 * arriving through the two-way binding flows inward through ApplySortDescriptions, which matches
 * saved entries to columns by the attached ColumnInfoId. The isLoading flag keeps the grid's own
 * snapshots from being reapplied to it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.Common
{
    public class SavableDataGrid : DataGrid
    {
        /// <summary>
        /// Attached to each column to identify it; a column whose id matches no saved ColumnId is
        /// left untouched on restore, and snapshots record whatever id a column has, possibly null.
        /// </summary>
        public static readonly DependencyProperty ColumnInfoIdProperty = DependencyProperty.RegisterAttached("ColumnInfoId",
            typeof(string), typeof(SavableDataGrid), new PropertyMetadata(default(string)));

        /// <summary>
        /// Set by any column width change and cleared on the next preview left button up, which
        /// then takes the snapshot.
        /// </summary>
        private bool headerResized;

        /// <summary>
        /// True only while RefreshColumnInfo assigns ColumnInfo, so the change callback skips
        /// reapplying a snapshot just read from the grid itself.
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// Binds two-way by default so each rebuilt snapshot is pushed back to the bound source;
        /// each new collection instance set from outside runs ColumnInfoChangingHandler.
        /// </summary>
        public static readonly DependencyProperty ColumnInfoProperty =
            DependencyProperty.Register("ColumnInfo", typeof(ObservableCollection<ColumnInfo>),
                typeof(SavableDataGrid),
                new FrameworkPropertyMetadata(default(ObservableCollection<ColumnInfo>),
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ColumnInfoChangingHandler));

        public static string GetColumnInfoId(DependencyObject obj)
        {
            return (string) obj.GetValue(ColumnInfoIdProperty);
        }

        public static void SetColumnInfoId(DependencyObject obj, string value)
        {
            obj.SetValue(ColumnInfoIdProperty, value);
        }

        public ObservableCollection<ColumnInfo> ColumnInfo
        {
            set { SetValue(ColumnInfoProperty, value); }
            get { return (ObservableCollection<ColumnInfo>) GetValue(ColumnInfoProperty); }
        }

        protected override void OnInitialized(EventArgs e)
        {
            var sortDirectionPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(
                DataGridColumn.SortDirectionProperty, typeof(DataGridColumn));
            var sortDirectionChangedHandler =
                new EventHandler((sender, args) => RefreshColumnInfo());

            var widthPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(
                DataGridColumn.WidthProperty, typeof(DataGridColumn));
            var widthPropertyChangedHandler =
                new EventHandler((sender, args) => headerResized = true);

            // Handlers go on the columns present when the grid loads and come off the columns
            // present when it unloads; the same delegate instances are reused so
            // RemoveValueChanged can match them.
            Loaded += delegate
            {
                foreach (var column in Columns)
                {
                    widthPropertyDescriptor.AddValueChanged(column, widthPropertyChangedHandler);
                    sortDirectionPropertyDescriptor.AddValueChanged(column, sortDirectionChangedHandler);
                }
            };

            Unloaded += delegate
            {
                foreach (var column in Columns)
                {
                    sortDirectionPropertyDescriptor.RemoveValueChanged(column, sortDirectionChangedHandler);
                    widthPropertyDescriptor.RemoveValueChanged(column, widthPropertyChangedHandler);
                }
            };

            base.OnInitialized(e);
        }

        private new static void ColumnInfoChangingHandler(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var dataGrid = (SavableDataGrid) sender;
            if (dataGrid.isLoading)
                return;

            dataGrid.ApplySortDescriptions();
        }

        private void RefreshColumnInfo()
        {
            isLoading = true;
            // A fresh collection is built rather than editing the old one, so the property value
            // changes and the binding sees it; entries follow the Columns collection order, not
            // display order.
            ColumnInfo = new ObservableCollection<ColumnInfo>(Columns.Select(x => new ColumnInfo(x)));
            isLoading = false;
        }

        protected override void OnColumnReordered(DataGridColumnEventArgs e)
        {
            RefreshColumnInfo();
            base.OnColumnReordered(e);
        }

        /// <summary>
        /// A resize drag can fire many width changes, but only one snapshot is taken, when the
        /// button is released.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (headerResized)
            {
                headerResized = false;
                RefreshColumnInfo();
            }

            base.OnPreviewMouseLeftButtonUp(e);
        }

        private void ApplySortDescriptions()
        {
            // Sort keys are rebuilt only from saved entries, in collection order; e.g. entries A
            // (Ascending) then B (Descending) make A the primary key and B the secondary one.
            Items.SortDescriptions.Clear();
            foreach (var column in ColumnInfo)
            {
                // Copy captured by the lambda below; matching compares the saved ColumnId to each
                // column's attached id with string equality.
                var column1 = column;
                var gridColumn = Columns.FirstOrDefault(x => column1.ColumnId.Equals(GetColumnInfoId(x)));
                if (gridColumn == null)
                    continue;

                // Apply restores width, sort and position; the SortDirection left on the column,
                // not the saved value, decides whether a sort key is added, so a column with
                // CanUserSort false adds its current direction.
                column.Apply(gridColumn, Columns.Count, Items.SortDescriptions);
                if (gridColumn.SortDirection.HasValue)
                    Items.SortDescriptions.Add(new SortDescription(gridColumn.SortMemberPath, gridColumn.SortDirection.Value));
            }
        }
    }

    /// <summary>
    /// Serializable snapshot of one column; the ProtoMember numbers identify each field in stored
    /// data, so they must stay fixed for earlier saved layouts to load.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ColumnInfo
    {
        [ProtoBuf.ProtoMember(1)] public string ColumnId;
        [ProtoBuf.ProtoMember(2)] public ListSortDirection? SortDirection;
        [ProtoBuf.ProtoMember(3)] public int DisplayIndex;
        [ProtoBuf.ProtoMember(4)] public double WidthValue;
        /// <summary>
        /// Width is kept as value plus unit, so e.g. a 2* column comes back as DataGridLength(2,
        /// Star) in Apply.
        /// </summary>
        [ProtoBuf.ProtoMember(5)] public DataGridLengthUnitType WidthType;

        public ColumnInfo()
        {
        }

        /// <summary>
        /// The snapshot of what the user can change on the column, under its ColumnInfoId.
        /// </summary>
        public ColumnInfo(DataGridColumn column)
        {
            ColumnId = SavableDataGrid.GetColumnInfoId(column);
            SortDirection = column.SortDirection;
            DisplayIndex = column.DisplayIndex;
            WidthValue = column.Width.Value;
            WidthType = column.Width.UnitType;
        }

        /// <summary>
        /// Each part is restored only if the user could change it on that column, so fixed columns
        /// keep the settings from their markup.
        /// </summary>
        public void Apply(DataGridColumn column, int gridColumnCount, SortDescriptionCollection sortDescriptions)
        {
            if (column.CanUserResize)
                column.Width = new DataGridLength(WidthValue, WidthType);

            if (column.CanUserSort)
                column.SortDirection = SortDirection;

            if (column.DisplayIndex != DisplayIndex && column.CanUserReorder)
            {
                // Clamps the saved position to the current grid, e.g. a saved index 7 on a
                // 5-column grid becomes 4; with zero columns the limit is 0.
                var maxIndex = gridColumnCount != 0 ? gridColumnCount - 1 : 0;
                column.DisplayIndex = DisplayIndex <= maxIndex ? DisplayIndex : maxIndex;
            }
        }
    }
}
