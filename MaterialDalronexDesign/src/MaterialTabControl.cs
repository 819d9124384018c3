/*
 * Implements a TabControl that keeps a marker rectangle aligned with the selected tab header and
 * animates it when the selection changes. When content-switch animation is on, it also slides and
 * fades the selected content. The marker is placed from the layout slot of the selected TabItem
 * container, and the template parts are found by name. The SelectionChanged handler is attached
 * only once the control has loaded, so any earlier selection only places the marker without
 * animation. A tab that is selected before its container has loaded is first revealed by growing
 * its MaxWidth or MaxHeight, and the marker moves after that.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Common;

namespace MaterialDalronexDesign
{
    /// <summary>
    /// The marker is a template Rectangle positioned only through its Margin plus its Width (top or
    /// bottom strip) or Height (side strip). Its Right and Bottom margins are always written as
    /// zero.
    /// </summary>
    public class MaterialTabControl : TabControl, IMaterialItemsControl
    {
        #region Dependency properties
        /// <summary>
        /// Default 300 ms; sets the duration of both the marker's margin animation and its size
        /// animation in AnimateSelectionMarker.
        /// </summary>
        public static readonly DependencyProperty SelectionSwitchAnimDurationMsProperty = DependencyProperty.Register("SelectionSwitchAnimDurationMs", typeof(int), typeof(MaterialTabControl), new PropertyMetadata(300));
        public static readonly DependencyProperty SelectionMarkerBrushProperty = DependencyProperty.Register("SelectionMarkerBrush", typeof(Brush), typeof(MaterialTabControl), new PropertyMetadata(Brushes.LightGray));
        public static readonly DependencyProperty IsContentSwitchAnimatedProperty = DependencyProperty.Register("IsContentSwitchAnimated", typeof(bool), typeof(MaterialTabControl), new PropertyMetadata(true));
        public static readonly DependencyProperty HeaderBackgroundBrushProperty = DependencyProperty.Register("HeaderBackgroundBrush", typeof(Brush), typeof(MaterialTabControl), new PropertyMetadata(null));
        public static readonly DependencyProperty ContentBackgroundBrushProperty = DependencyProperty.Register("ContentBackgroundBrush", typeof(Brush), typeof(MaterialTabControl), new PropertyMetadata(null));
        public static readonly DependencyProperty HeaderSeparatorBrushProperty = DependencyProperty.Register("HeaderSeparatorBrush", typeof(Brush), typeof(MaterialTabControl), new PropertyMetadata(null));
        public static readonly DependencyProperty HeaderCornerRadiusProperty = DependencyProperty.Register("HeaderCornerRadius", typeof(Thickness), typeof(MaterialTabControl), new PropertyMetadata(new Thickness()));
        public static readonly DependencyProperty SelectionMarkerSizeProperty = DependencyProperty.Register("SelectionMarkerSize", typeof(double), typeof(MaterialTabControl), new PropertyMetadata(4.0));
        /// <summary>
        /// Read in two places: OnSelectionChanged, to decide whether a newly loaded tab is revealed
        /// before the marker moves, and ShowTab, which returns null without animating when this is
        /// false.
        /// </summary>
        public static readonly DependencyProperty EnableTabCreationAnimationProperty = DependencyProperty.Register("EnableTabCreationAnimation", typeof(bool), typeof(MaterialTabControl), new PropertyMetadata(true));
        #endregion

        private Rectangle _selectionMarker;
        /// <summary>
        /// Content switch timing: fade-out and slide-out take half of this (75 ms), and slide-in
        /// and fade-in take the full 150 ms. Move also falls back to this value when it is given a
        /// duration of 0.
        /// </summary>
        private const int AnimDurationMs = 150;
        /// <summary>
        /// Holds the index that was selected before the current change, so the slide direction can
        /// be chosen. It starts at 0. A value of -1 (nothing was selected) turns off the content
        /// animation for the next change.
        /// </summary>
        private int currentSelectedIndex;
        /// <summary>
        /// True only while MoveItem's delegated call is running.
        /// </summary>
        private bool _isMovingItem;

        public bool EnableTabCreationAnimation
        {
            get => (bool)GetValue(EnableTabCreationAnimationProperty);
            set => SetValue(EnableTabCreationAnimationProperty, value);
        }

        public double SelectionMarkerSize
        {
            get => (double)GetValue(SelectionMarkerSizeProperty);
            set => SetValue(SelectionMarkerSizeProperty, value);
        }

        public int SelectionSwitchAnimDurationMs
        {
            get => (int)GetValue(SelectionSwitchAnimDurationMsProperty);
            set => SetValue(SelectionSwitchAnimDurationMsProperty, value);
        }

        public Brush SelectionMarkerBrush
        {
            get => (Brush)GetValue(SelectionMarkerBrushProperty);
            set => SetValue(SelectionMarkerBrushProperty, value);
        }

        public bool IsContentSwitchAnimated
        {
            get => (bool)GetValue(IsContentSwitchAnimatedProperty);
            set => SetValue(IsContentSwitchAnimatedProperty, value);
        }

        public Brush HeaderBackgroundBrush
        {
            get => (Brush)GetValue(HeaderBackgroundBrushProperty);
            set => SetValue(HeaderBackgroundBrushProperty, value);
        }

        public Brush ContentBackgroundBrush
        {
            get => (Brush)GetValue(ContentBackgroundBrushProperty);
            set => SetValue(ContentBackgroundBrushProperty, value);
        }

        public Brush HeaderSeparatorBrush
        {
            get => (Brush)GetValue(HeaderSeparatorBrushProperty);
            set => SetValue(HeaderSeparatorBrushProperty, value);
        }

        public Thickness HeaderCornerRadius
        {
            get => (Thickness)GetValue(HeaderCornerRadiusProperty);
            set => SetValue(HeaderCornerRadiusProperty, value);
        }

        /// <summary>
        /// Looked up again on every access. It is null before the template is applied or if the
        /// template has no such part.
        /// </summary>
        private ContentPresenter ContentPresenter => GetTemplateChild("PART_SelectedContentHost") as ContentPresenter;

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The handler is attached on Loaded rather than here, so selections made during
            // construction only get the unanimated placement from UpdateSelectionMarker.
            Loaded += (a, b) =>
            {
                SelectionChanged += OnSelectionChanged;
                UpdateSelectionMarker();
            };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Alignment makes the margin alone decide the position: left-aligned for top or bottom
            // strips so Margin.Left applies, and top-aligned for a left strip so Margin.Top
            // applies. A right strip keeps the template's alignment.
            _selectionMarker = GetTemplateChild("PART_SelectionMarker") as Rectangle;
            if (_selectionMarker != null)
            {
                if (TabStripPlacement == Dock.Top || TabStripPlacement == Dock.Bottom) _selectionMarker.HorizontalAlignment = HorizontalAlignment.Left;
                else if (TabStripPlacement == Dock.Left) _selectionMarker.VerticalAlignment = VerticalAlignment.Top;
            }
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            // When the container for the already selected item is generated, its Loaded event
            // places the marker once layout slots exist.
            if (object.Equals(item, SelectedItem))
                GetSelectedTabItem().Loaded += OnSelectedTabItemLoaded;
        }

        private void OnSelectedTabItemLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes after the first load, so the marker is not repositioned each time the
            // container reloads.
            UpdateSelectionMarker();
            (sender as FrameworkElement).Loaded -= OnSelectedTabItemLoaded;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // Example: going from index 1 to 3 gives 1-3 < 0, so shiftX = 50. The old content
            // slides from 0 to -50 while fading out. The new content then slides from +100 to 0
            // while fading in, so it enters from the right. Going from 3 to 1 mirrors this with
            // shiftX = -50.
            if (IsLoaded && IsContentSwitchAnimated && currentSelectedIndex != -1)
            {
                // A cleared selection is applied at once, with no slide.
                if (this.SelectedIndex == -1) { base.OnSelectionChanged(e); currentSelectedIndex = this.SelectedIndex; return; }
                int shiftX = currentSelectedIndex - this.SelectedIndex < 0 ? 50 : -50;
                ContentPresenter.AnimateOpacity(AnimDurationMs / 2, 1, 0, new ExponentialEase() { EasingMode = EasingMode.EaseIn }, FillBehavior.HoldEnd);
                Move(ContentPresenter, 0, -shiftX, () =>
                {
                    // The base call swaps the displayed content and raises SelectionChanged.
                    // Because of that, both the content swap and the marker handler wait until the
                    // 75 ms slide-out completes.
                    base.OnSelectionChanged(e);
                    Move(ContentPresenter, 2 * shiftX, 0, null, AnimDurationMs, EasingMode.EaseOut);
                    ContentPresenter.AnimateOpacity(AnimDurationMs, 0, 1, new ExponentialEase() { EasingMode = EasingMode.EaseOut }, FillBehavior.HoldEnd);
                }, AnimDurationMs / 2, EasingMode.EaseOut);
                // Updated at once, not in the callback, so a change made mid-animation compares
                // against the newest index.
                currentSelectedIndex = this.SelectedIndex;
                return;
            }
            base.OnSelectionChanged(e);
            currentSelectedIndex = this.SelectedIndex;
        }

        /// <summary>
        /// Snaps the marker to the selected tab without animation. Example: a tab slot at Left 120
        /// and Width 80 gives Margin (120,0,0,0) and Width 80.
        /// </summary>
        private void UpdateSelectionMarker()
        {
            if (SelectedItem == null) return;
            var selectedTabItem = GetSelectedTabItem();
            if (selectedTabItem == null) return;
            // The layout slot is the rectangle the tab panel assigned to the container, in the
            // panel's coordinates, which the marker margin is expected to share.
            var bounds = LayoutInformation.GetLayoutSlot(selectedTabItem);
            if (TabStripPlacement == Dock.Top || TabStripPlacement == Dock.Bottom)
            {
                _selectionMarker.Margin = new Thickness(bounds.Left, 0, 0, 0);
                _selectionMarker.Width = bounds.Width;
            }
            else if (TabStripPlacement == Dock.Left)
            {
                _selectionMarker.Margin = new Thickness(0, bounds.Top, 0, 0);
                _selectionMarker.Height = bounds.Height;
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_selectionMarker == null) return;
            if (SelectedItem == null) return;
            var selectedTabItem = GetSelectedTabItem();
            if (selectedTabItem == null) return;
            // A container that is not yet loaded has no layout slot yet, so the marker animation
            // waits for its Loaded event.
            if (selectedTabItem.IsLoaded)
                AnimateSelectionMarker();
            else
            {
                selectedTabItem.LayoutTransform = new TranslateTransform(-150, 0);
                // Outside an item move and with creation animation on, the tab is revealed first
                // and the marker moves only after the reveal completes. Otherwise the marker moves
                // as soon as the tab loads.
                if (!this.GetIsMovingItem() && EnableTabCreationAnimation)
                    selectedTabItem.Loaded += (s, e1) => ShowTab(selectedTabItem, () => AnimateSelectionMarker());
                else selectedTabItem.Loaded += (a, b) => AnimateSelectionMarker();
            }
        }

        /// <summary>
        /// The default Rect means "use the selected tab's current layout slot". An explicit empty
        /// rect at (0,0) is therefore treated the same as passing nothing.
        /// </summary>
        public void AnimateSelectionMarker(Rect bounds = default(Rect))
        {
            // Any exception thrown while finding the slot or starting the animations is swallowed,
            // and the marker stays where it was.
            try
            {
                var curBounds = bounds != default(Rect) ? bounds : LayoutInformation.GetLayoutSlot(GetSelectedTabItem());
                if (TabStripPlacement == Dock.Top || TabStripPlacement == Dock.Bottom)
                {
                    // FillBehavior.Stop, together with the Completed handler, leaves the final
                    // margin as a local value. Later direct assignments, such as those in
                    // ShiftSelectionMarker or SetSelectionMarkerMargin, can then take effect,
                    // which a held animation would override.
                    var t1 = new ThicknessAnimation
                        {
                            To = new Thickness(curBounds.Left, 0, 0, 0),
                            Duration = TimeSpan.FromMilliseconds(SelectionSwitchAnimDurationMs),
                            EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseInOut },
                            FillBehavior = FillBehavior.Stop
                        };
                    t1.Completed += (s, e) => _selectionMarker.Margin = new Thickness(curBounds.Left, 0, 0, 0);
                    var a2 = new DoubleAnimation
                        {
                            To = curBounds.Width,
                            Duration = TimeSpan.FromMilliseconds(SelectionSwitchAnimDurationMs),
                            EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseInOut }
                        };
                    if (double.IsNaN(_selectionMarker.Width)) a2.From = 0;
                    _selectionMarker.BeginAnimation(MarginProperty, t1);
                    // Width is animated only when both the target slot width and the marker's
                    // current Width are numbers, not NaN.
                    if (!double.IsNaN(curBounds.Width) && !double.IsNaN(_selectionMarker.Width))
                        _selectionMarker.BeginAnimation(WidthProperty, a2);
                }
                else
                {
                    // Covers both the left and the right strip, moving the marker along Margin.Top
                    // and animating its Height.
                    var t1 = new ThicknessAnimation
                        {
                            To = new Thickness(0, curBounds.Top, 0, 0),
                            Duration = TimeSpan.FromMilliseconds(SelectionSwitchAnimDurationMs),
                            EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseInOut },
                            FillBehavior = FillBehavior.Stop
                        };
                    t1.Completed += (s, e) => _selectionMarker.Margin = new Thickness(0, curBounds.Top, 0, 0);
                    var a2 = new DoubleAnimation
                        {
                            To = curBounds.Height,
                            Duration = TimeSpan.FromMilliseconds(SelectionSwitchAnimDurationMs),
                            EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseInOut }
                        };
                    if (double.IsNaN(_selectionMarker.Height)) a2.From = 0;
                    _selectionMarker.BeginAnimation(MarginProperty, t1);
                    if (!double.IsNaN(curBounds.Height) && !double.IsNaN(_selectionMarker.Height))
                        _selectionMarker.BeginAnimation(HeightProperty, a2);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Reveals a new tab by animating MaxWidth (or MaxHeight for a left strip) from 0 to its
        /// measured size over 300 ms. On completion it lifts the limit to infinity so the tab can
        /// resize freely, then runs the callback. With a right strip nothing animates and the
        /// callback is never invoked.
        /// </summary>
        private AnimationTimeline ShowTab(TabItem item, Action onCompletedAction = null)
        {
            AnimationTimeline animation;
            if (!EnableTabCreationAnimation) return null;
            var translate = new TranslateTransform();
            item.RenderTransform = translate;
            animation = null;
            if ((TabStripPlacement == Dock.Top) || (TabStripPlacement == Dock.Bottom))
            {
                animation =
                    new DoubleAnimation()
                        {
                            From = 0,
                            To = item.ActualWidth,
                            Duration = TimeSpan.FromMilliseconds(300),
                            EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseOut },
                            FillBehavior = FillBehavior.Stop
                        };
                animation.Completed += (s, e) =>
                    {
                        item.MaxWidth = double.PositiveInfinity;
                        if (onCompletedAction != null) onCompletedAction();
                    };
                item.BeginAnimation(FrameworkElement.MaxWidthProperty, animation);
            }
            else if (TabStripPlacement == Dock.Left)
            {
                animation =
                    new DoubleAnimation()
                        {
                            From = 0,
                            To = item.ActualHeight,
                            Duration = TimeSpan.FromMilliseconds(300),
                            EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseOut },
                            FillBehavior = FillBehavior.Stop
                        };
                animation.Completed += (s, e) =>
                    {
                        item.MaxHeight = double.PositiveInfinity;
                        if (onCompletedAction != null) onCompletedAction();
                    };
                item.BeginAnimation(FrameworkElement.MaxHeightProperty, animation);
            }
            return animation;
        }

        /// <summary>
        /// Null when no container has been generated for the selected item or when the container is
        /// not a TabItem.
        /// </summary>
        public TabItem GetSelectedTabItem() => this.ItemContainerGenerator.ContainerFromItem(SelectedItem) as TabItem;

        public void MoveItem(int fromIndex, int toIndex, Rect finalSlotBounds)
        {
            _isMovingItem = true;
            ItemsControlExtensions.MoveItem(this, fromIndex, toIndex, finalSlotBounds);
            _isMovingItem = false;
        }

        /// <summary>
        /// Offsets the marker's current margin, for example by 10,0 to move it 10 px right, and
        /// resets the Right and Bottom margins to zero.
        /// </summary>
        public void ShiftSelectionMarker(double dx, double dy)
        {
            _selectionMarker.Margin = new Thickness(_selectionMarker.Margin.Left + dx, _selectionMarker.Margin.Top + dy, 0, 0);
        }

        public void SetSelectionMarkerMargin(double left, double top)
        {
            _selectionMarker.Margin = new Thickness(left, top, 0, 0);
        }

        /// <summary>
        /// Replaces the element's RenderTransform with a new translate starting at x0 and animates
        /// its X to x. The default hold-end fill keeps the final offset. Any translate animation
        /// still running from an earlier call is discarded along with the old transform.
        /// </summary>
        private void Move(UIElement element, double x0, double x, Action onCompleted = null,
                                      int durationMs = 0, EasingMode easing = EasingMode.EaseInOut)
        {
            element.RenderTransform = new TranslateTransform(x0, 0);
            var animation = new DoubleAnimation(x, TimeSpan.FromMilliseconds(durationMs == 0 ? AnimDurationMs : durationMs))
                {
                    EasingFunction = new ExponentialEase() { EasingMode = easing },
                };
            if (onCompleted != null) animation.Completed += (s, e) => onCompleted();
            (element.RenderTransform as TranslateTransform).BeginAnimation(TranslateTransform.XProperty, animation);
        }
    }
}
