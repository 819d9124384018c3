namespace ZenreVex.Common
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Media.Animation;

	using global::Common;

	using MaterialDalronexDesign;

	/// <summary>
	///     The chrome panel.
	/// </summary>
	public class ChromePanel : Panel
	{
		#region Static Fields

		/// <summary>
		///     The orientation property.
		/// </summary>
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
			"Orientation",
			typeof(Orientation),
			typeof(ChromePanel),
			new PropertyMetadata(Orientation.Horizontal));

		#endregion

		#region Fields

		/// <summary>
		///     The drag slots.
		/// </summary>
		private List<ChromeSlot> dragSlots;

		/// <summary>
		///     The drag initiator.
		/// </summary>
		private FrameworkElement dragInitiator;

		/// <summary>
		///     The drag initiate loc.
		/// </summary>
		private Point dragInitiateLoc;

		/// <summary>
		///     The control initial offset from mouse.
		/// </summary>
		private Point controlInitialOffsetFromMouse;

		/// <summary>
		///     The drag mode.
		/// </summary>
		private bool dragMode;

		/// <summary>
		///     The prev mouse point.
		/// </summary>
		private Point prevMousePoint;

		/// <summary>
		///     The drag finish animating.
		/// </summary>
		private bool dragFinishAnimating;

		/// <summary>
		///     The number of visible columns.
		/// </summary>
		private int actualColsCount;

		/// <summary>
		///     The rows count.
		/// </summary>
		private int actualRowsCount;

		/// <summary>
		///     The rows height.
		/// </summary>
		private double actualRowHeight;

		#endregion

		#region Public Properties

		/// <summary>
		///     Gets or sets the orientation.
		/// </summary>
		public Orientation Orientation
		{
			get
			{
				return (Orientation)this.GetValue(OrientationProperty);
			}

			set
			{
				this.SetValue(OrientationProperty, value);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		///     The on visual children changed.
		/// </summary>
		/// <param name="visualAdded">
		///     The visual added.
		/// </param>
		/// <param name="visualRemoved">
		///     The visual removed.
		/// </param>
		protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
		{
			base.OnVisualChildrenChanged(visualAdded, visualRemoved);

			if (visualAdded == null)
			{
				return;
			}

			// Every added child becomes drag-enabled and reports drag starts to this panel;
			// removed children are not unsubscribed here.
			StartDragEvent.SetEnabled(visualAdded, true);
			StartDragEvent.AddDragInitiatedHandler(visualAdded, this.OnDragInitiated);
		}

		/// <summary>
		///     The on preview mouse left button up.
		/// </summary>
		/// <param name="e">
		///     The e.
		/// </param>
		protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseLeftButtonUp(e);

			if (!this.dragMode)
			{
				return;
			}

			this.CompleteDragOperation();
		}

		/// <summary>
		///     The on preview mouse move.
		/// </summary>
		/// <param name="e">
		///     The e.
		/// </param>
		protected override void OnPreviewMouseMove(MouseEventArgs e)
		{
			base.OnPreviewMouseMove(e);
			this.ProcessMove(e.GetPosition(this));
		}

		/// <summary>
		///     The on drag initiated.
		/// </summary>
		/// <param name="sender">
		///     The sender.
		/// </param>
		/// <param name="e">
		///     The e.
		/// </param>
		private void OnDragInitiated(object sender, RoutedEventArgs e)
		{
			// Ignores new drag starts while a drag or its return animation is in progress, so
			// dragInitiator and dragSlots stay bound to one item.
			if (this.dragMode || this.dragFinishAnimating)
			{
				return;
			}

			this.StartDragOperation(Mouse.GetPosition(this), sender as FrameworkElement);
		}

		/// <summary>
		///     The start drag operation.
		/// </summary>
		/// <param name="loc">
		///     The loc.
		/// </param>
		/// <param name="dragInitiator">
		///     The drag initiator.
		/// </param>
		private void StartDragOperation(Point loc, FrameworkElement dragInitiator)
		{
			this.dragInitiator = dragInitiator;
			this.dragSlots = this.InitializeSlots(this.dragInitiator);

			// Mouse capture keeps move and button-up events arriving when the pointer leaves the
			// item; the Z index keeps the dragged item drawn above the others.
			this.dragInitiator.CaptureMouse();
			Panel.SetZIndex(this.dragInitiator, 250);

			this.dragInitiateLoc = loc;

			// Mouse position relative to the item's top-left corner, used in ProcessMove to keep
			// the item inside the panel.
			this.controlInitialOffsetFromMouse = this.TranslatePoint(
				this.dragInitiateLoc,
				this.dragInitiator);

			this.prevMousePoint = this.dragInitiateLoc;
			this.dragMode = true;
		}

		/// <summary>
		///     The complete drag operation.
		/// </summary>
		private void CompleteDragOperation()
		{
			if (!this.dragMode)
			{
				return;
			}

			// Marks the return animation as running; it is cleared only when the animation
			// completes.
			this.dragFinishAnimating = true;
			this.dragMode = false;

			this.dragInitiator.ReleaseMouseCapture();
			// InitializeSlots marks exactly one slot as the initiator, so First always finds it.
			var draggedSlot = this.dragSlots.First(x => x.IsDragInitiatorSlot);

			this.AnimateElementToMargin(this.dragInitiator, draggedSlot.GetMarginFromInitialBounds())
				.Completed += (s, e) =>
					{
						Panel.SetZIndex(this.dragInitiator, 0);
						// The item is moved only after the animation, and margins are reset
						// afterwards, because the regenerated layout puts the children at their
						// new places.
						this.ParentItemsControl.MoveItem(draggedSlot.InitialIndex, draggedSlot.CurrentIndex, draggedSlot.Bounds);

						foreach (FrameworkElement fe in this.Children)
						{
							fe.Margin = new Thickness();
						}

						this.dragFinishAnimating = false;
					};
		}

		/// <summary>
		///     The process move.
		/// </summary>
		/// <param name="mousePoint">
		///     The mouse point.
		/// </param>
		private void ProcessMove(Point mousePoint)
		{
			if (!this.dragMode)
			{
				return;
			}

			var deltaX = mousePoint.X - this.prevMousePoint.X;
			var deltaY = mousePoint.Y - this.prevMousePoint.Y;
			var bounds = this.GetCurrentlyDraggedSlotBounds(this.dragInitiator);

			var m = new Thickness();

			switch (this.Orientation)
			{
				case Orientation.Horizontal:
					// Moves the item by the distance the mouse has travelled since the drag began.
					// The opposite right margin keeps the slot width the same.
					m = new Thickness(
						mousePoint.X - this.dragInitiateLoc.X,
						0,
						this.dragInitiateLoc.X - mousePoint.X,
						0);
					// Ignores moves that would push the item past the left or right edge, leaving
					// both the margin and prevMousePoint unchanged.
					if (mousePoint.X - this.controlInitialOffsetFromMouse.X <= 0)
					{
						return;
					}

					if (mousePoint.X + this.dragInitiator.ActualWidth - this.controlInitialOffsetFromMouse.X >= this.ActualWidth)
					{
						return;
					}

					var draggedSlotRight = bounds.TopRight.X;
					var draggedSlotLeft = bounds.X;

					foreach (var anotherSlot in (deltaX > 0 ? this.dragSlots : Enumerable.Reverse(this.dragSlots)).Where(x => !x.IsDragInitiatorSlot).ToList())
					{
						if (deltaX > 0)
						{
							// Moving right: a sibling whose centre the dragged item's right edge
							// crossed during this move slides one place left. The delta is used so
							// fast moves still swap every sibling crossed.
							if (draggedSlotRight < anotherSlot.BoundsCenter.X && anotherSlot.BoundsCenter.X <= draggedSlotRight + deltaX)
							{
								this.SwapWithLeft(anotherSlot);
							}

							continue;
						}

						// Moving left or staying still: a sibling whose centre the left edge
						// crossed slides one place right.
						if (draggedSlotLeft + deltaX <= anotherSlot.BoundsCenter.X && anotherSlot.BoundsCenter.X < draggedSlotLeft)
						{
							this.SwapWithRight(anotherSlot);
						}
					}

					break;
				case Orientation.Vertical:
					m = new Thickness(
						0,
						mousePoint.Y - this.dragInitiateLoc.Y,
						0,
						this.dragInitiateLoc.Y - mousePoint.Y);
					if (mousePoint.Y - this.controlInitialOffsetFromMouse.Y <= 0)
					{
						return;
					}

					if (mousePoint.Y + this.dragInitiator.ActualHeight - this.controlInitialOffsetFromMouse.Y >= this.ActualHeight)
					{
						return;
					}

					var draggedSlotTop = bounds.Y;
					var draggedSlotBottom = bounds.BottomRight.Y;
					foreach (var anotherSlot in (deltaY > 0 ? this.dragSlots : Enumerable.Reverse(this.dragSlots)).Where(x => !x.IsDragInitiatorSlot).ToList())
					{
						if (deltaY > 0)
						{
							if (draggedSlotBottom < anotherSlot.BoundsCenter.Y && anotherSlot.BoundsCenter.Y <= draggedSlotBottom + deltaY)
							{
								this.shiftSlotUp(anotherSlot);
							}

							continue;
						}

						if (draggedSlotTop + deltaY <= anotherSlot.BoundsCenter.Y && anotherSlot.BoundsCenter.Y < draggedSlotTop)
						{
							this.shiftSlotDown(anotherSlot);
						}
					}

					break;
			}

			this.dragInitiator.Margin = m;
			// Deltas are measured from the last move that was accepted.
			this.prevMousePoint = mousePoint;
		}
		
		/// <summary>
		/// The initialize slots.
		/// </summary>
		/// <param name="dragInitiator">The drag initiator.</param>
		/// <returns>The slots of all children.</returns>
		private List<ChromeSlot> InitializeSlots(FrameworkElement dragInitiator)
		{
			var dragSlots = new List<ChromeSlot>();

			var indx = 0;
			foreach (FrameworkElement control in this.Children)
			{
				dragSlots.Add(
					new ChromeSlot
						{
							InitialIndex = indx,
							CurrentIndex = indx,
							Bounds = this.GetCurrentlyDraggedSlotBounds(control),
							InitialBounds = this.GetCurrentlyDraggedSlotBounds(control),
							IsDragInitiatorSlot = Equals(control, dragInitiator),
							Item = control
						});
				indx++;
			}

			return dragSlots;
		}

		/// <summary>
		///     Moves the slot one place down, swapping it with the slot beneath.
		/// </summary>
		/// <param name="anotherSlot">
		///     The another slot.
		/// </param>
		private void shiftSlotDown(ChromeSlot anotherSlot)
		{
			anotherSlot.CurrentIndex++;
			var indexOfDragging = this.dragSlots.IndexOf(anotherSlot);
			// The neighbour in the current order is swapped with this slot. A slot can only be
			// crossed when the dragged item sits on that side of it, so the neighbour index stays
			// in range.
			var beneathNeighborSlot = this.dragSlots[indexOfDragging + 1];
			beneathNeighborSlot.CurrentIndex--;
			this.dragSlots.Remove(anotherSlot);
			this.dragSlots.Insert(indexOfDragging + 1, anotherSlot);

			var y = anotherSlot.Bounds.Y;
			beneathNeighborSlot.Bounds = new Rect(
				beneathNeighborSlot.Bounds.X,
				y,
				beneathNeighborSlot.Bounds.Width,
				beneathNeighborSlot.Bounds.Height);
			// The neighbour takes this slot's old top, and this slot moves down by the neighbour's
			// height. Only this slot is animated; the neighbour is the dragged item, which follows
			// the mouse.
			anotherSlot.Bounds = new Rect(anotherSlot.Bounds.X, y + beneathNeighborSlot.Bounds.Height, anotherSlot.Bounds.Width, anotherSlot.Bounds.Height);
			this.AnimateElementToMargin(anotherSlot.Item, anotherSlot.GetMarginFromInitialBounds());
		}

		/// <summary>
		///     Moves the slot one place up, swapping it with the slot above.
		/// </summary>
		/// <param name="anotherSlot">
		///     The another slot.
		/// </param>
		private void shiftSlotUp(ChromeSlot anotherSlot)
		{
			anotherSlot.CurrentIndex--;
			var indexOfDragging = this.dragSlots.IndexOf(anotherSlot);
			var aboveNeighborSlot = this.dragSlots[indexOfDragging - 1];
			aboveNeighborSlot.CurrentIndex++;
			this.dragSlots.Remove(anotherSlot);
			this.dragSlots.Insert(indexOfDragging - 1, anotherSlot);

			var y = aboveNeighborSlot.Bounds.Y;
			aboveNeighborSlot.Bounds = new Rect(
				aboveNeighborSlot.Bounds.X,
				y + anotherSlot.Bounds.Height,
				aboveNeighborSlot.Bounds.Width,
				aboveNeighborSlot.Bounds.Height);
			anotherSlot.Bounds = new Rect(anotherSlot.Bounds.X, y, anotherSlot.Bounds.Width, anotherSlot.Bounds.Height);
			this.AnimateElementToMargin(anotherSlot.Item, anotherSlot.GetMarginFromInitialBounds());
		}

		/// <summary>
		///     Moves the slot one place to the left, swapping it with its left neighbor.
		/// </summary>
		/// <param name="anotherSlot">
		///     The another slot.
		/// </param>
		private void SwapWithLeft(ChromeSlot anotherSlot)
		{
			anotherSlot.CurrentIndex--;
			var registerPlaceIndex = this.dragSlots.IndexOf(anotherSlot);
			ChromeSlot prevNeighborSlot;

			prevNeighborSlot = this.dragSlots[registerPlaceIndex - 1];
			prevNeighborSlot.CurrentIndex++;
			this.dragSlots.Remove(anotherSlot);
			this.dragSlots.Insert(registerPlaceIndex - 1, anotherSlot);
			var x = prevNeighborSlot.Bounds.X;
			prevNeighborSlot.Bounds = new Rect(
				x + anotherSlot.Bounds.Width,
				prevNeighborSlot.Bounds.Y,
				prevNeighborSlot.Bounds.Width,
				prevNeighborSlot.Bounds.Height);
			anotherSlot.Bounds = new Rect(x, anotherSlot.Bounds.Y, anotherSlot.Bounds.Width, anotherSlot.Bounds.Height);
			this.AnimateElementToMargin(anotherSlot.Item, anotherSlot.GetMarginFromInitialBounds());
		}

		/// <summary>
		///     Moves the slot one place to the right, swapping it with its right neighbor.
		/// </summary>
		/// <param name="anotherSlot">
		///     The another slot.
		/// </param>
		private void SwapWithRight(ChromeSlot anotherSlot)
		{
			var indexOfDragging = 0;
			ChromeSlot nextSlot;

			anotherSlot.CurrentIndex++;
			indexOfDragging = this.dragSlots.IndexOf(anotherSlot);
			nextSlot = this.dragSlots[indexOfDragging + 1];
			nextSlot.CurrentIndex--;
			this.dragSlots.Remove(anotherSlot);
			this.dragSlots.Insert(indexOfDragging + 1, anotherSlot);
			var x = anotherSlot.Bounds.X;

			nextSlot.Bounds = new Rect(x, nextSlot.Bounds.Y, nextSlot.Bounds.Width, nextSlot.Bounds.Height);
			anotherSlot.Bounds = new Rect(x + nextSlot.Bounds.Width, anotherSlot.Bounds.Y, anotherSlot.Bounds.Width, anotherSlot.Bounds.Height);
			this.AnimateElementToMargin(anotherSlot.Item, anotherSlot.GetMarginFromInitialBounds());
		}

		/// <summary>
		///     The element at.
		/// </summary>
		/// <param name="clickReceiver">
		///     The click receiver.
		/// </param>
		/// <returns>
		///     The <see cref="FrameworkElement" />.
		/// </returns>
		private FrameworkElement ElementAt(MouseButtonEventArgs clickReceiver)
		{
			var source = clickReceiver.OriginalSource as DependencyObject;
			while (source != null && !this.Children.Contains(source as UIElement))
			{
				source = VisualTreeHelper.GetParent(source);
			}

			return source as FrameworkElement;
		}

		/// <summary>
		///     The get current dragged slot bounds.
		/// </summary>
		/// <param name="element">
		///     The element.
		/// </param>
		/// <returns>
		///     The <see cref="Rect" />.
		/// </returns>
		private Rect GetCurrentlyDraggedSlotBounds(FrameworkElement element)
		{
			// The layout slot plus the current margin gives where the item is drawn now, including
			// drag offsets.
			var slotBounds = LayoutInformation.GetLayoutSlot(element);
			return new Rect(
				slotBounds.Left + element.Margin.Left,
				slotBounds.Top + element.Margin.Top,
				slotBounds.Width,
				slotBounds.Height);
		}

		/// <summary>
		///     The animate element to margin.
		/// </summary>
		/// <param name="target">
		///     The target.
		/// </param>
		/// <param name="newMargin">
		///     The new margin.
		/// </param>
		/// <returns>
		///     The <see cref="AnimationTimeline" />.
		/// </returns>
		private AnimationTimeline AnimateElementToMargin(FrameworkElement target, Thickness newMargin)
		{
			var timeline = new System.Windows.Media.Animation.ThicknessAnimation
							{
								To = newMargin,
								Duration = TimeSpan.FromMilliseconds(250.0),
								FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop,
								EasingFunction = new System.Windows.Media.Animation.ExponentialEase() { EasingMode = System.Windows.Media.Animation.EasingMode.EaseInOut, }
							};

			target.Animate(
				FrameworkElement.MarginProperty,
				timeline,
				() =>
					{
						target.Margin = newMargin;
					});

			return timeline;
		}

		/// <summary>
		///     Gets the parent items control.
		/// </summary>
		protected virtual ItemsControl ParentItemsControl
		{
			get
			{
				DependencyObject dependencyObject = null;
				dependencyObject = this;

				// Walks up the visual tree to the nearest ItemsControl; returns null if there is
				// none.
				while (dependencyObject != null)
				{
					if (dependencyObject is ItemsControl)
					{
						return dependencyObject as ItemsControl;
					}

					dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
				}

				return dependencyObject as ItemsControl;
			}
		}

		/// <summary>
		///     The measure override.
		/// </summary>
		/// <param name="constraint">
		///     The constraint.
		/// </param>
		/// <returns>
		///     The <see cref="Size" />.
		/// </returns>
		protected override Size MeasureOverride(Size constraint)
		{
			var desiredSize = default(Size);

			// These counts are stored for ArrangeOverride, so they must be reset on every measure
			// pass.
			this.actualRowsCount = 1;
			this.actualColsCount = 0;
			this.actualRowHeight = 0;

			switch (this.Orientation)
			{
				case Orientation.Horizontal:
					{
						var colsInRow = 0;
						var colswidth = 0d;
						var maxWidth = 0d;
						foreach (UIElement child in this.InternalChildren)
						{
							// we only handle visible items
							if (child.Visibility == Visibility.Collapsed)
							{
								continue;
							}

							this.actualColsCount++;

							child.Measure(constraint);

							var dSize = this.CheckMargin(child);

							// find the highest item
							if (this.actualRowHeight < dSize.Height)
							{
								this.actualRowHeight = dSize.Height;
							}

							// Wraps to a new row only if the current row already has a column;
							// this matches the rule in PerformWrapping, so both agree on
							// actualRowsCount.
							if (colswidth + dSize.Width > constraint.Width && colsInRow > 0)
							{
								if (maxWidth < colswidth)
								{
									maxWidth = colswidth;
								}

								colswidth = dSize.Width;
								colsInRow = 1;
								this.actualRowsCount++;
							}
							else
							{
								colswidth += dSize.Width;
								colsInRow++;
							}
						}

						if (maxWidth < colswidth)
						{
							maxWidth = colswidth;
						}

						// Every row takes the height of the tallest item.
						desiredSize.Height = this.actualRowHeight * this.actualRowsCount;

						// desiredSize.Width is still 0 here, so the infinity and NaN checks never
						// pass; the width comes from comparing maxWidth with constraint.Width.
						desiredSize.Width = double.IsInfinity(desiredSize.Width) || double.IsNaN(desiredSize.Width) || maxWidth < constraint.Width ? maxWidth : constraint.Width;
						break;
					}
				case Orientation.Vertical:
					{
						foreach (UIElement child in this.InternalChildren)
						{
							// we only handle visible items
							if (child.Visibility == Visibility.Collapsed)
							{
								continue;
							}

							this.actualColsCount++;

							child.Measure(constraint);

							var dSize = this.CheckMargin(child);

							if (desiredSize.Width < dSize.Width)
							{
								desiredSize.Width = dSize.Width;
							}

							desiredSize.Height += dSize.Height;
						}

						break;
					}
			}

			return desiredSize;
		}

		/// <summary>
		///     The check margin.
		/// </summary>
		/// <param name="element">
		///     The element.
		/// </param>
		/// <returns>
		///     The <see cref="Size" />.
		/// </returns>
		private Size CheckMargin(UIElement element)
		{
			var margin = (Thickness)element.GetValue(FrameworkElement.MarginProperty);
			var checkedSize = default(Size);

			var desiredSize = element.DesiredSize;
			checkedSize.Height = Math.Max(0, desiredSize.Height - margin.Top - margin.Bottom);

			desiredSize = element.DesiredSize;
			checkedSize.Width = Math.Max(0, desiredSize.Width - margin.Left - margin.Right);

			return checkedSize;
		}

		/// <summary>
		///     The check available spaces.
		/// </summary>
		/// <returns>
		///     The <see cref="double[]" />.
		/// </returns>
		private double[] CheckAvailableSpaces()
		{
			double[] colsWidths;

			var cnt = 0;

			{
				// Its length must equal the visible count found in the last measure pass, or
				// ArrangeHorizontal would index out of range.
				colsWidths = new double[this.actualColsCount];
				cnt = 0;

				foreach (UIElement child in this.InternalChildren)
				{
					// we only handle visible items
					if (child.Visibility == Visibility.Collapsed)
					{
						continue;
					}

					var s = this.CheckMargin(child);
					colsWidths[cnt] = s.Width;
					cnt++;
				}
			}

			return colsWidths;
		}

		/// <summary>
		///     The arrange vertical.
		/// </summary>
		/// <param name="arrangeSize">
		///     The arrange size.
		/// </param>
		private void ArrangeVertical(Size arrangeSize)
		{
			var acursor = 0d;

			foreach (UIElement child in this.InternalChildren)
			{
				// we only handle visible items
				if (child.Visibility == Visibility.Collapsed)
				{
					continue;
				}

				var childSize = this.CheckMargin(child);
				child.Arrange(new Rect(0, acursor, arrangeSize.Width, childSize.Height));
				acursor += childSize.Height;
			}
		}

		/// <summary>
		///     The arrange horizontal.
		/// </summary>
		/// <param name="arrangeSize">
		///     The arrange size.
		/// </param>
		private void ArrangeHorizontal(Size arrangeSize)
		{
			// Wrapping and stretching only apply when MeasureOverride counted more than one row; a
			// single row keeps the measured widths.
			var skipLastCol = this.actualRowsCount > 1;
			var lastColAlign = 0;
			var lastColWrapping = new int[0];

			var vector = default(Vector);

			var colWidths = this.CheckAvailableSpaces();

			if (skipLastCol)
			{
				lastColWrapping = this.PerformWrapping(arrangeSize.Width, colWidths);
				lastColAlign = this.triggerAligningLogic(lastColWrapping);

				if (this.Orientation == Orientation.Horizontal)
				{
					// Starts the first row lower so that the rows from lastColAlign onward can
					// later wrap back to the top. Example: 3 rows, lastColAlign 1, row height 30
					// gives a start Y of (3 - 1 - 1) * 30 = 30.
					vector.Y = (this.actualRowsCount - 1 - lastColAlign) * this.actualRowHeight;
				}
			}

			var fromIndex = 0;
			var rw = 0;

			foreach (UIElement child in this.InternalChildren)
			{
				// skip non-visible items
				if (child.Visibility == Visibility.Collapsed)
				{
					continue;
				}

				// fromIndex counts visible children only, matching the order CheckAvailableSpaces
				// used to fill colWidths.
				var colwidth = colWidths[fromIndex];

				// A column is the last in its row if PerformWrapping reported it, or if it is the
				// last visible column overall.
				var needsToFill = skipLastCol && ((rw < lastColWrapping.Length && lastColWrapping[rw] == fromIndex) || fromIndex == this.actualColsCount - 1);

				var ic = new Size(colwidth, this.actualRowHeight);

				// stretch if we are in last col
				if (needsToFill)
				{
					// The last column in a row takes all width that remains, so every row ends
					// flush with the right edge.
					ic.Width = arrangeSize.Width - vector.X;
				}

				child.Arrange(new Rect(vector.X, vector.Y, ic.Width, ic.Height));

				vector.X += ic.Width;

				if (!needsToFill)
				{
					fromIndex++;
					continue;
				}

				// After the row chosen by triggerAligningLogic, layout wraps back to Y = 0. This
				// places the selected row as the bottom row, next to the content below.
				if (rw == lastColAlign && this.Orientation == Orientation.Horizontal)
				{
					vector.Y = 0;
				}
				else
				{
					vector.Y += this.actualRowHeight;
				}

				vector.X = 0;
				rw++;
				fromIndex++;
			}
		}

		/// <summary>
		///     Content arranging.
		/// </summary>
		/// <param name="arrangeSize">The arrange size.</param>
		/// <returns>The <see cref="Size" />.</returns>
		protected override Size ArrangeOverride(Size arrangeSize)
		{
			switch (this.Orientation)
			{
				case Orientation.Horizontal:
					this.ArrangeHorizontal(arrangeSize);
					break;
				default:
					this.ArrangeVertical(arrangeSize);
					break;
			}

			return arrangeSize;
		}

		/// <summary>
		///     Specifies an area into which a panel clips its child elements if the children exceed panel size.
		/// </summary>
		/// <param name="layoutSlotSize">
		///     The layout Slot Size.
		/// </param>
		/// <returns>
		///     A <see cref="T:System.Windows.Media.Geometry" /> value that specifies a clipping area for <see cref="T:System.Windows.Controls.Panel" />
		///     . The default clipping area is based on layout slot size.
		/// </returns>
		protected override System.Windows.Media.Geometry GetLayoutClip(Size layoutSlotSize)
		{
			// Returning null turns off clipping, so a dragged item or its margin animation can
			// draw outside the panel.
			return null;
		}

		/// <summary>
		///     Splits the columns into rows and spreads the free space of each row over its columns.
		/// </summary>
		/// <param name="availableWidth">
		///     The available width.
		/// </param>
		/// <param name="colWidths">
		///     The cols widths.
		/// </param>
		/// <returns>
		///     The indexes of the last column of each wrapped row.
		/// </returns>
		private int[] PerformWrapping(double availableWidth, double[] colWidths)
		{
			var maxWidthPerRow = 0d;
			var cols = colWidths.Length;
			var targetColIndex = this.actualRowsCount - 1;

			double currWidth = 0;
			var wrap = 0;

			var colindexes = new int[targetColIndex];
			var altindexes = new int[targetColIndex];

			var draftRowLen = new int[this.actualRowsCount];
			var cumulativeWidths = new double[this.actualRowsCount];
			var draftRowWidths = new double[this.actualRowsCount];
			var altRowWidths = new double[this.actualRowsCount];

			var row = 0;

			for (var idx = 0; idx < cols; idx++)
			{
				// A column opens a new row only if the current row already holds one; a single
				// column wider than availableWidth stays alone in its row.
				if (currWidth + colWidths[idx] > availableWidth && wrap > 0)
				{
					cumulativeWidths[row] = currWidth;
					draftRowLen[row] = wrap;
					// Spare width per column in the finished row. For example, availableWidth 300,
					// currWidth 240 and 3 columns give 20 per column; overfull rows are clamped to
					// 0.
					var rowSpace = Math.Max(0.0, (availableWidth - currWidth) / wrap);
					draftRowWidths[row] = rowSpace;
					colindexes[row] = idx - 1;

					if (maxWidthPerRow < rowSpace)
					{
						maxWidthPerRow = rowSpace;
					}

					row++;
					currWidth = colWidths[idx];
					wrap = 1;
					continue;
				}

				currWidth += colWidths[idx];
				// Zero-width columns add width but are not counted, so they receive no share of
				// the spare space.
				if (colWidths[idx] != 0)
				{
					wrap++;
				}
			}

			// Nothing wrapped, so everything fits in one row and no redistribution is needed.
			if (row == 0)
			{
				return new int[0];
			}

			cumulativeWidths[row] = currWidth;
			draftRowLen[row] = wrap;
			// Unlike the rows above, the last row is not clamped at zero here.
			var f = (availableWidth - currWidth) / wrap;
			draftRowWidths[row] = f;

			if (maxWidthPerRow < f)
			{
				maxWidthPerRow = f;
			}

			colindexes.CopyTo(altindexes, 0);
			draftRowWidths.CopyTo(altRowWidths, 0);

			while (true)
			{
				// find the row with the most free space per column
				var widestRow = 0;
				var widestSpace = 0d;
				for (var r = 0; r < this.actualRowsCount; r++)
				{
					if (widestSpace < draftRowWidths[r])
					{
						widestSpace = draftRowWidths[r];
						widestRow = r;
					}
				}

				// Stops when the first row has the most spare space, or when no row has positive
				// spare space, since widestRow then remains 0; row 0 has no previous row to take a
				// column from.
				if (widestRow == 0)
				{
					break;
				}

				// move the last column of the previous row into it
				var prevRow = widestRow - 1;
				var movedWidth = colWidths[colindexes[prevRow]];
				cumulativeWidths[widestRow] += movedWidth;
				// Adding the moved column would overflow the receiving row, so the search stops
				// with the best split found so far.
				if (!(cumulativeWidths[widestRow] <= availableWidth))
				{
					break;
				}

				colindexes[prevRow]--;
				draftRowLen[widestRow]++;
				cumulativeWidths[prevRow] -= movedWidth;
				draftRowLen[prevRow]--;

				draftRowWidths[prevRow] = (availableWidth - cumulativeWidths[prevRow]) / draftRowLen[prevRow];
				draftRowWidths[widestRow] = (availableWidth - cumulativeWidths[widestRow]) / draftRowLen[widestRow];

				var maxAlignWidth = 0d;
				for (var r = 0; r < this.actualRowsCount; r++)
				{
					if (maxAlignWidth < draftRowWidths[r])
					{
						maxAlignWidth = draftRowWidths[r];
					}
				}

				// Keeps the split only if it lowers the largest per-column spare space, which
				// makes the rows more even.
				if (maxAlignWidth < maxWidthPerRow)
				{
					maxWidthPerRow = maxAlignWidth;
					colindexes.CopyTo(altindexes, 0);
					draftRowWidths.CopyTo(altRowWidths, 0);
				}
			}

			var i = 0;

			// Widens each column in place by the spare share of its row; ArrangeHorizontal then
			// uses these widened widths.
			for (var j = 0; j < cols; j++)
			{
				colWidths[j] = colWidths[j] + altRowWidths[i];
				if (i < targetColIndex && altindexes[i] == j)
				{
					i++;
				}
			}

			return altindexes;
		}

		/// <summary>
		///     Gets the row the aligning starts from.
		/// </summary>
		/// <param name="altindexes">
		///     The altindexes.
		/// </param>
		/// <returns>index of aligning</returns>
		private int triggerAligningLogic(int[] altindexes)
		{
			var value = 0;
			var index = 0;

			if (altindexes.Length != 0)
			{
				foreach (UIElement element in this.InternalChildren)
				{
					if (element.Visibility == Visibility.Collapsed)
					{
						continue;
					}

					// Reads Selector.IsSelected from the child; children that never set it return
					// false, the property's default.
					if ((bool)element.GetValue(Selector.IsSelectedProperty))
					{
						return value;
					}

					if (value < altindexes.Length && altindexes[value] == index)
					{
						value++;
					}

					index++;
				}
			}

			if (this.Orientation == Orientation.Horizontal)
			{
				value = this.actualRowsCount - 1;
			}

			return value;
		}
		#endregion
	}
}
