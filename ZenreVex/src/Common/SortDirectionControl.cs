/*
 * A content control that holds a nullable sort direction and changes it on each left mouse button
 * release. It starts at null, the first click picks Descending, and later clicks toggle between
 * Ascending and Descending, so clicking never returns it to null.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public class SortDirectionControl : ContentControl
    {
        public static readonly DependencyProperty SortDirectionProperty =
            DependencyProperty.Register("SortDirection", typeof(ListSortDirection?), typeof(SortDirectionControl),
                new PropertyMetadata(null, SortDirectionChangingHandler));

        public ListSortDirection? SortDirection
        {
            set { SetValue(SortDirectionProperty, value); }
            get { return (ListSortDirection?) GetValue(SortDirectionProperty); }
        }

        private static void SortDirectionChangingHandler(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs args)
        {
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // The handler is added once per instance after initialization, and because it sets
            // SortDirection through the dependency property, bindings on it see each change.
            MouseLeftButtonUp += (sender, args) =>
            {
                var sortDirection = SortDirection;
                if (sortDirection == null)
                {
                    SortDirection = ListSortDirection.Descending;
                    return;
                }

                if (sortDirection == ListSortDirection.Ascending)
                {
                    SortDirection = ListSortDirection.Descending;
                    return;
                }

                SortDirection = ListSortDirection.Ascending;
            };
        }
    }
}
