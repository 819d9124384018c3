/*
 * Draws one cell of a statistics table as a panel built in code and keeps it in step with a
 * StatsTableCellViewModel read from DataContext. OnInitialized sets up drag and drop, size limits,
 * the background border and a ContentPresenter, then subscribes to the view model. From then on
 * OnViewModelPropertyChanged sends each property name to an Update method that adds, changes or
 * removes a child element: a background border, a selection or focus border, an options marker, or
 * the content. The selection and focus borders share state through two flags, so at most one of
 * them is shown at a time.
 */
using Common;

namespace ZenreVex.PopupHudEditor
{
    public class StatsTableCellViewManual : global::ZenreVex.Common.SimpleGrid
    {
        /// <summary>
        /// Filled on first read of ViewModel and kept from then on.
        /// </summary>
        private StatsTableCellViewModel viewModel;
        private global::System.Windows.Controls.Border selectionBorder;
        private global::System.Windows.Controls.Border focusBorder;
        /// <summary>
        /// Exists only while IsDisplayOptionsMarkerShown is true; null otherwise.
        /// </summary>
        private global::System.Windows.Shapes.Rectangle displayOptionsMarker;
        /// <summary>
        /// Set to null when Content becomes null, so each use checks for null first.
        /// </summary>
        private global::System.Windows.Controls.ContentPresenter contentPresenter;
        public global::System.Windows.Controls.Border RootBorder;
        /// <summary>
        /// These two flags say which highlight border is in Children now. Show and Hide read them
        /// so that a border is never added twice or removed when it is absent.
        /// </summary>
        private bool isSelectionBorderShown;
        private bool isFocusBorderShown;
        /// <summary>
        /// Static, so every cell shares one converter for the border brush binding.
        /// </summary>
        private static global::Common.StringOrNullToBrushConverter borderBrushConverter = new global::Common.StringOrNullToBrushConverter();

        /// <summary>
        /// Casts DataContext only while nothing is cached. Once a view model is stored, later
        /// DataContext changes do not replace it, and a DataContext of another type gives null.
        /// </summary>
        private StatsTableCellViewModel ViewModel
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as StatsTableCellViewModel;
                }
                return this.viewModel;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnInitialized(global::System.EventArgs e)
        {
            base.OnInitialized(e);
            global::ZenreVex.Common.DragDropController.SetIsDragSource(this, true);
            // A Transparent brush, unlike a null one, makes the whole panel area take hits, so
            // drags and drops register on empty parts of the cell.
            this.Background = global::System.Windows.Media.Brushes.Transparent;
            // Runs before the presenter exists, so any RootBorder is added first and the presenter
            // added later sits above it.
            this.UpdateBackground();
            this.MinWidth = this.ViewModel.MinWidth;
            this.MinHeight = this.ViewModel.MinHeight;
            ((global::Common.ObservableObject)this.ViewModel).PropertyChanged += this.OnViewModelPropertyChanged;
            this.ViewModel.Background.ValueChanged += this.OnBackgroundValueChanged;
            // The unload handler detaches the two subscriptions made just above. The load
            // handler makes them again when the cell is loaded.
            this.Unloaded += this.OnUnloaded;
            this.Loaded += this.OnLoaded;
            global::ZenreVex.Common.DragDropController.SetIsDropTarget(this, true);
            this.AllowDrop = true;
            this.contentPresenter = new global::System.Windows.Controls.ContentPresenter();
            // Padding is applied as the presenter's margin, which insets the content inside the
            // cell.
            this.contentPresenter.Margin = this.ViewModel.Padding;
            this.Children.Add(this.contentPresenter);
            this.contentPresenter.Content = this.ViewModel.Content;
            // Reports every layout size change back to the view model through OnSizeChanged.
            this.SizeChanged += this.OnSizeChanged;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnBackgroundValueChanged(global::ZenreVex.Model.CellBackgroundViewModel background)
        {
            this.UpdateBackground();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSizeChanged(object sender, global::System.Windows.SizeChangedEventArgs e)
        {
            // Copies the rendered size into the view model so that code holding only the view
            // model can read the cell's real dimensions.
            this.ViewModel.ActualHeight = base.ActualHeight;
            this.ViewModel.ActualWidth = base.ActualWidth;
        }
        /// <summary>
        /// Each branch matches one property name and updates only the child element it affects.
        /// Names with no branch are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnViewModelPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MinWidth")
            {
                this.MinWidth = this.ViewModel.MinWidth;
            }
            else if (e.PropertyName == "MinHeight")
            {
                this.MinHeight = this.ViewModel.MinHeight;
            }
            else if (e.PropertyName == "IsFocused")
            {
                this.UpdateFocus(this.ViewModel.IsFocused);
            }
            else if (e.PropertyName == "IsSelected")
            {
                this.UpdateSelection(this.ViewModel.IsSelected);
            }
            else if (e.PropertyName == "Content")
            {
                this.UpdateContent(this.ViewModel.Content);
            }
            else if (e.PropertyName == "IsDisplayOptionsMarkerShown")
            {
                this.UpdateDisplayOptionsMarker();
            }
            else if (e.PropertyName == "Padding")
            {
                this.UpdatePadding();
            }
            else if (e.PropertyName == "IsHighLighted")
            {
                this.UpdateHighlight();
            }
            else if (e.PropertyName == "Background" || e.PropertyName == "BorderThickness")
            {
                this.UpdateBackground();
            }
            else if (e.PropertyName == "ColumnSpan" || e.PropertyName == "RowSpan")
            {
                StatsTableGrid grid = this.FindParent<StatsTableGrid>();
                if (grid != null)
                {
                    grid.InvalidateVisual();
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateHighlight()
        {
            this.UpdateSelection(this.ViewModel.IsHighLighted);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdatePadding()
        {
            if (this.contentPresenter != null)
            {
                this.contentPresenter.Margin = this.ViewModel.Padding;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateDisplayOptionsMarker()
        {
            // Creates the marker only when none exists, so repeated true notifications add just
            // one, and false removes it and clears the field.
            if (this.ViewModel.IsDisplayOptionsMarkerShown)
            {
                if (this.displayOptionsMarker == null)
                {
                    this.displayOptionsMarker = this.CreateDisplayOptionsMarker();
                    this.Children.Add(this.displayOptionsMarker);
                }
            }
            else if (this.displayOptionsMarker != null)
            {
                this.Children.Remove(this.displayOptionsMarker);
                this.displayOptionsMarker = null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateContent(global::Common.ViewModelBase content)
        {
            if (content != null)
            {
                if (this.contentPresenter == null)
                {
                    this.contentPresenter = new global::System.Windows.Controls.ContentPresenter();
                    this.contentPresenter.Margin = this.ViewModel.Padding;
                    this.Children.Add(this.contentPresenter);
                }
                this.contentPresenter.Content = content;
            }
            else if (this.contentPresenter != null)
            {
                this.Children.Remove(this.contentPresenter);
                this.contentPresenter = null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateSelection(bool isSelected)
        {
            if (isSelected)
            {
                this.ShowSelectionBorder();
            }
            else
            {
                this.HideSelectionBorder();
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateFocus(bool isFocused)
        {
            if (isFocused)
            {
                this.ShowFocusBorder();
                return;
            }
            this.HideFocusBorder();
            if (this.ViewModel.IsSelected)
            {
                this.ShowSelectionBorder();
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private global::System.Windows.Controls.Border CreateHighlightBorder(bool isFilled)
        {
            global::System.Windows.Controls.Border border = new global::System.Windows.Controls.Border()
            {
                BorderThickness = this.ViewModel.SelectionBorderThickness, BorderBrush = (global::System.Windows.Media.Brush)this.FindResource((object)"Accent400")
            };
            border.Background = isFilled ? (global::System.Windows.Media.Brush)this.FindResource((object)"SelectedCellBrush") : (global::System.Windows.Media.Brush)null;
            border.IsHitTestVisible = false;
            // This binding replaces the thickness assigned above and keeps it tied two ways to
            // SelectionBorderThickness on the DataContext.
            border.SetBinding(global::System.Windows.Controls.Border.BorderThicknessProperty, (global::System.Windows.Data.BindingBase)new global::System.Windows.Data.Binding()
            {
                Path = new global::System.Windows.PropertyPath("SelectionBorderThickness", new object[0]), Source = this.DataContext, Mode = global::System.Windows.Data.BindingMode.TwoWay
            });
            // ZIndex 100 puts the border above the content and background children, and
            // IsHitTestVisible false lets clicks pass through it to the cell.
            global::System.Windows.Controls.Panel.SetZIndex((global::System.Windows.UIElement)border, 100);
            return border;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private global::System.Windows.Shapes.Rectangle CreateDisplayOptionsMarker()
        {
            // An 11 by 11 square at the top right. The margins of -5 on top and right push it 5
            // units past the cell's corner.
            global::System.Windows.Shapes.Rectangle marker = new global::System.Windows.Shapes.Rectangle()
            {
                Width = 11d,
                Height = 11d,
                Margin = new global::System.Windows.Thickness(0d, -5d, -5d, 0d),
                Fill = (global::System.Windows.Media.Brush)this.FindResource((object)"Accent400"),
                HorizontalAlignment = global::System.Windows.HorizontalAlignment.Right,
                VerticalAlignment = global::System.Windows.VerticalAlignment.Top
            };
            // A hidden options state shows the text tooltip, otherwise a view describing the
            // cell's DisplayOptions.
            if (this.ViewModel.IsDisplayOptionsHidden)
            {
                marker.ToolTip = "Locked";
            }
            else
            {
                marker.ToolTip = new global::ZenreVex.DataView.DisplayOptionsDescriptionView(this.ViewModel.DisplayOptions);
            }
            // Raises this cell's item container to ZIndex 1000 in the enclosing ItemsControl, so
            // the overhanging part of the marker draws above neighbouring cells.
            global::System.Windows.Controls.Panel.SetZIndex(this.FindParent<global::System.Windows.Controls.ItemsControl>().ItemContainerGenerator
                .ContainerFromItem(this.DataContext).Cast<global::System.Windows.UIElement>(),
                1000);
            return marker;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateBackground()
        {
            global::ZenreVex.Common.TemplatableViewModel<global::ZenreVex.Model.CellBackground, global::ZenreVex.Model.CellBackgroundViewModel> backgroundTemplate = this.ViewModel.Background;
            // Any missing step (no template, no value) yields a null background string.
            string background = backgroundTemplate != null && backgroundTemplate.Value != null ? backgroundTemplate.Value.Background : null;
            // A border is needed for a visible fill or a non-default border thickness. A
            // background of null or "Transparent" with default thickness needs none, while a null
            // background with thickness 1 still gets one.
            bool needsBorder = (background != "Transparent" && background != null) || !this.ViewModel.BorderThickness.IsDefault<global::System.Windows.Thickness>();
            if (needsBorder)
            {
                this.RootBorder = this.RootBorder ?? new global::System.Windows.Controls.Border();
                if (!this.Children.Contains(this.RootBorder))
                {
                    // Inserting at the presenter's index puts the border before the content in
                    // Children, so the fill draws under the content. Without a presenter it goes
                    // at the end.
                    int index = this.Children.Count;
                    if (this.contentPresenter != null && this.Children.Contains(this.contentPresenter))
                    {
                        index = this.Children.IndexOf(this.contentPresenter);
                    }
                    this.Children.Insert(index, this.RootBorder);
                }
                // Both bindings resolve against the inherited DataContext, so later brush changes
                // reach the border without another call here.
                this.RootBorder.SetBinding(global::System.Windows.Controls.Panel.BackgroundProperty, new global::System.Windows.Data.Binding("Background.Value.Background"));
                this.RootBorder.SetBinding(global::System.Windows.Controls.Border.BorderBrushProperty, new global::System.Windows.Data.Binding("Border.Value.BorderBrush")
                {
                    Converter = borderBrushConverter
                });
                // Default thickness falls back to 0.2, a thin edge used when only the background
                // asked for the border; any set thickness is used as given.
                this.RootBorder.BorderThickness = this.ViewModel.BorderThickness.IsDefault<global::System.Windows.Thickness>() ? new global::System.Windows.Thickness(0.2) : this.ViewModel.BorderThickness;
            }
            else if (this.RootBorder != null)
            {
                // Once neither condition holds, the border leaves Children and the field is
                // cleared, so the next need creates a fresh one.
                if (this.Children.Contains(this.RootBorder))
                {
                    this.Children.Remove(this.RootBorder);
                }
                this.RootBorder = null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowSelectionBorder()
        {
            // A shown focus border blocks the selection border. UpdateFocus restores selection
            // once focus ends.
            if (this.isSelectionBorderShown || this.isFocusBorderShown)
            {
                return;
            }
            this.selectionBorder = this.selectionBorder ?? this.CreateHighlightBorder(true);
            this.Children.Add(this.selectionBorder);
            this.isSelectionBorderShown = true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HideSelectionBorder()
        {
            // Hiding drops the border object, so the next show builds a new one from the current
            // resources and thickness.
            if (this.isSelectionBorderShown && this.Children.Contains(this.selectionBorder))
            {
                this.Children.Remove(this.selectionBorder);
                this.isSelectionBorderShown = false;
                this.selectionBorder = null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowFocusBorder()
        {
            if (this.isFocusBorderShown)
            {
                return;
            }
            // The two borders never coexist, so the selection border is removed before focus is
            // drawn.
            this.HideSelectionBorder();
            this.focusBorder = this.focusBorder ?? this.CreateHighlightBorder(false);
            this.Children.Add(this.focusBorder);
            this.isFocusBorderShown = true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HideFocusBorder()
        {
            if (this.isFocusBorderShown && this.Children.Contains(this.focusBorder))
            {
                this.Children.Remove(this.focusBorder);
                this.isFocusBorderShown = false;
                this.focusBorder = null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnUnloaded(object sender, global::System.Windows.RoutedEventArgs e)
        {
            ((global::Common.ObservableObject)this.ViewModel).PropertyChanged -= this.OnViewModelPropertyChanged;
            this.ViewModel.Background.ValueChanged -= this.OnBackgroundValueChanged;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnLoaded(object sender, global::System.Windows.RoutedEventArgs e)
        {
            ((global::Common.ObservableObject)this.ViewModel).PropertyChanged -= this.OnViewModelPropertyChanged;
            this.ViewModel.Background.ValueChanged -= this.OnBackgroundValueChanged;
            ((global::Common.ObservableObject)this.ViewModel).PropertyChanged += this.OnViewModelPropertyChanged;
            this.ViewModel.Background.ValueChanged += this.OnBackgroundValueChanged;
        }
    }
}
