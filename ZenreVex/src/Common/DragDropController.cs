/*
 * Turns WPF elements into drag sources and drop targets through attached properties and runs one
 * drag at a time from static fields. Setting IsDragSource hooks the drag-start events; StartDrag
 * records the window, pointer offsets and the DragInfo built from the element's DataContext, then
 * blocks in DragDrop.DoDragDrop. While it blocks, the window and target handlers move the preview
 * adorner through Correct and ask DragDropCastHelper whether the target's DataContext accepts the
 * data, and OnDrop hands the data over. When DoDragDrop returns, StartDrag detaches its handlers,
 * clears dragInfo and restores the window's AllowDrop.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Common;

namespace ZenreVex.Common
{
	public class DragDropController
	{
		// Dependency Properties
		public static readonly DependencyProperty IsDragSourceProperty =
			DependencyProperty.RegisterAttached(
				"IsDragSource",
				typeof(bool),
				typeof(DragDropController),
				new PropertyMetadata(false, OnIsDragSourceChanged));

		public static readonly DependencyProperty AdornerTemplateProperty =
			DependencyProperty.RegisterAttached(
				"AdornerTemplate",
				typeof(DataTemplate),
				typeof(DragDropController),
				new PropertyMetadata(null));

		public static readonly DependencyProperty IsDropTargetProperty =
			DependencyProperty.RegisterAttached(
				"IsDropTarget",
				typeof(bool),
				typeof(DragDropController),
				new PropertyMetadata(false, OnIsDropTargetChanged));

		public static readonly DependencyProperty IsDraggingProperty =
			DependencyProperty.RegisterAttached(
				"IsDragging",
				typeof(bool),
				typeof(DragDropController),
				new PropertyMetadata(false));
		
		public static readonly DependencyProperty AdornerTemplateConverterProperty =
			DependencyProperty.RegisterAttached(
				"AdornerTemplateConverter",
				typeof (AdornerTemplateConverter),
				typeof(DragDropController),
				new PropertyMetadata(null));
		
		/// <summary>
		/// Chooses which drag-start event acts: Bubble, the default, uses DragInitiated, and Tunnel
		/// uses PreviewDragInitiated.
		/// </summary>
		public static readonly DependencyProperty RoutingStrategyProperty =
			DependencyProperty.RegisterAttached(
				"RoutingStrategy",
				typeof (RoutingStrategy),
				typeof (DragDropController),
				new PropertyMetadata(RoutingStrategy.Bubble));

		// Getters, setters
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetIsDragSource(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsDragSourceProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetIsDragSource(DependencyObject obj, bool value)
		{
			obj.SetValue(IsDragSourceProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DataTemplate GetAdornerTemplate(DependencyObject obj)
		{
			return (DataTemplate)obj.GetValue(AdornerTemplateProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetAdornerTemplate(DependencyObject obj, DataTemplate value)
		{
			obj.SetValue(AdornerTemplateProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetIsDropTarget(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsDropTargetProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetIsDropTarget(DependencyObject obj, bool value)
		{
			obj.SetValue(IsDropTargetProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetIsDragging(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsDraggingProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetIsDragging(DependencyObject obj, bool value)
		{
			obj.SetValue(IsDraggingProperty, value);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AdornerTemplateConverter GetAdornerTemplateConverter(DependencyObject obj)
		{
			return (AdornerTemplateConverter)obj.GetValue(AdornerTemplateConverterProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetAdornerTemplateConverter(DependencyObject obj, AdornerTemplateConverter value)
		{
			obj.SetValue(AdornerTemplateConverterProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static RoutingStrategy GetRoutingStrategy(DependencyObject obj)
		{
			return (RoutingStrategy) obj.GetValue(RoutingStrategyProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetRoutingStrategy(DependencyObject obj, RoutingStrategy value)
		{
			obj.SetValue(RoutingStrategyProperty, value);
		}

		// PropertyChangedCallbacks
		[MethodImpl(MethodImplOptions.NoInlining)]
		static void OnIsDropTargetChanged(DependencyObject dpo, DependencyPropertyChangedEventArgs e)
		{
			var element = dpo as FrameworkElement;
			
			// Only a change to true acts; AllowDrop lets the element receive drag events and the
			// two handlers make it a target.
			if (element != null && object.Equals(e.NewValue, true))
			{
				element.AllowDrop = true;
				element.Drop += new DragEventHandler(OnDrop);
				element.DragOver += new DragEventHandler(OnDragOver);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void OnDragOver(object s, DragEventArgs e)
		{
			FrameworkElement el = null;
			
			// The preview is moved before the target is asked, so it keeps following the mouse over
			// every target; a drag not started here has no preview to move.
			if (dragInfo != null)
			{
				Correct(e.GetPosition(dragWindow));
			}
			el = s as FrameworkElement;

			if (dragInfo == null)
			{
				return;
			}

			// Data items that depend on the target are told which element the pointer is over
			// before the drop is tested.
			dragInfo.GetDatasDependantOnDropTarget().ForEach(x =>
			{
				x.OnDragOver(el);
			});

			// A rejected target leaves Handled false, so the event bubbles on to the window's
			// DragOver handler, which also reports None; an accepted one stops it here with Move.
			if (!DragDropCastHelper.CanDrop(el.DataContext, dragInfo))
			{
				e.Effects = DragDropEffects.None;
				return;
			}
			e.Effects = DragDropEffects.Move;
			e.Handled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void OnDrop(object s, DragEventArgs e)
		{
			// dragged is set by StartDrag, so a drop before any drag has started from this
			// controller is ignored.
			if (dragged == null)
			{
				return;
			}

			// The preview is removed before the checks so it disappears even on a rejected drop.
			RemoveDraggedAdorner();

			FrameworkElement el = s as FrameworkElement;

			if (dragInfo == null)
			{
				return;
			}

			dragInfo.DropPoint = e.GetPosition(el);

			// For a ScrollViewer the point is shifted by the viewer's horizontal and vertical
			// content offsets.
			if (el is ScrollViewer)
			{
				dragInfo.DropPoint = dragInfo.DropPoint.Shift(
					el.Cast<ScrollViewer>().
                    ContentHorizontalOffset,
					el.Cast<ScrollViewer>().
                    ContentVerticalOffset);
			}

			// CanDrop is checked again because Drop arrives as its own event, separate from the
			// DragOver test.
			if (!DragDropCastHelper.CanDrop(el.DataContext, dragInfo))
			{
				return;
			}

			DragDropCastHelper.Drop(el.DataContext, dragInfo);
			e.Handled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void OnIsDragSourceChanged(DependencyObject dpo, DependencyPropertyChangedEventArgs e)
		{
			// Runs for any new value, false included: the drag-start events are enabled and both
			// handlers attached, and RoutingStrategy, read when a drag starts, decides which of
			// them acts.
			StartDragEvent.SetEnabled(dpo, true);
			
			StartDragEvent.AddDragInitiatedHandler(dpo, (sender, args) =>
			{
				OnStartDragInitiated(sender, args);
			});

			StartDragEvent.AddPreviewDragInitiatedHandler(dpo, (sender, args) =>
			{
				OnStartDragPreviewInitiated(sender, args);
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void OnStartDragInitiated(Object sender, RoutedEventArgs args)
		{
			// With Bubble the innermost source sees the event first; marking it handled keeps
			// ancestor sources from starting a drag of their own.
			if (GetRoutingStrategy(sender as DependencyObject) == RoutingStrategy.Bubble)
			{
				StartDrag(sender.Cast<FrameworkElement>());
				args.Handled = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void OnStartDragPreviewInitiated(Object sender, RoutedEventArgs args)
		{
			// With Tunnel the outermost source sees the preview event first and claims the drag.
			if (GetRoutingStrategy(sender as DependencyObject) == RoutingStrategy.Tunnel)
			{
				StartDrag(sender.Cast<FrameworkElement>());
				args.Handled = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void StartDrag(FrameworkElement fe)
		{
			// DoDragDrop blocks inside this call, so the flag stops a second drag from starting
			// while one is running.
			if (isDragInitiated)
			{
				return;
			}
			isDragInitiated = true;
			dragged = fe;

			dragWindow = Window.GetWindow(dragged);
			// The window's own AllowDrop is saved and forced on so its DragEnter and DragOver
			// handlers receive events; it is restored at the end.
			dragWindowAllowDrop = dragWindow.AllowDrop;

			dragWindow.AllowDrop = true;
			// offset is the pointer in window coordinates at the start and inDragWindowOffset the
			// pointer inside the dragged element; Correct uses both to place the preview.
			offset = Mouse.GetPosition(dragWindow);
			inDragWindowOffset = Mouse.GetPosition(dragged);
			dragInfo = DragDropCastHelper.GetDragData(dragged.DataContext);

			// A null DragInfo means the DataContext offers nothing to drag, so only the restoring
			// steps below run.
			if (dragInfo != null)
			{
				SetIsDragging(dragged, true);
				dragWindow.DragEnter += OnDragEnter_Window;
				dragWindow.DragOver += OnDragOver_Window;
				dragWindow.DragLeave += OnDragLeave;
				
				try
				{
					// DoDragDrop returns only after a drop or cancel; the adorner is removed here
					// as well because a cancelled drag never reaches OnDrop.
					DragDrop.DoDragDrop(dragged, dragInfo, DragDropEffects.All);
					RemoveDraggedAdorner();
				}
				catch (Exception ex)
				{
					// An exception is only logged, so the cleanup below still runs.
					LogSessions.Main.LogException("in DrapDropController.StartDrag", ex);
				}

				dragWindow.DragEnter -= OnDragEnter_Window;
				dragWindow.DragOver -= OnDragOver_Window;
				dragWindow.DragLeave -= OnDragLeave;
				// Clearing dragInfo makes OnDragOver and OnDrop ignore later events.
				dragInfo = null;
			}

			dragWindow.AllowDrop = dragWindowAllowDrop;
			SetIsDragging(dragged, false);
			isDragInitiated = false;
		}		

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void OnDragEnter_Window(object s, DragEventArgs e)
		{
			// Entering the window places the preview and reports every effect as allowed.
			Correct(e.GetPosition(dragWindow));
			e.Effects = DragDropEffects.All;
			e.Handled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void OnDragOver_Window(object s, DragEventArgs e)
		{
			Correct(e.GetPosition(dragWindow));
			// Reached only when no target marked DragOver handled, so areas outside accepting
			// targets show no drop effect.
			e.Effects = DragDropEffects.None;
			e.Handled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void OnDragLeave(object s, DragEventArgs e)
		{
			// Marking DragLeave handled stops it from bubbling further.
			e.Handled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void Correct(Point dWPosition)
		{
			// The preview is built lazily on the first position update, and only when the dragged
			// element has an AdornerTemplate; it lives in the adorner layer of the window's
			// content.
			if (dragAdorner == null && GetAdornerTemplate(dragged) != null)
			{
				var dWVisual = dragWindow.Content as FrameworkElement;

				AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(dWVisual);
				
				dragAdorner = new DraggedAdorner(
					dragged.DataContext,
					GetAdornerTemplate(dragged),
					dragged,
					adornerLayer);
			}

			if (dragAdorner != null)
			{
				// Example: pointer now at (300,200) in the window, started at (100,50), 20 and 10
				// inside the element, preview 80 wide: left is 300-100+20-40 = 180 and top is
				// 200-50+10+15 = 175, so subtracting half the width centres the preview on x 220
				// and it sits 15 lower.
				double LEFT = dWPosition.X - offset.X + inDragWindowOffset.X - dragAdorner.ActualWidth / 2;

				dragAdorner.SetPosition(LEFT, dWPosition.Y - offset.Y + inDragWindowOffset.Y + 15);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void RemoveDraggedAdorner()
		{
			if (dragAdorner != null)
			{
				// Detaching and clearing the field lets the next drag build a fresh preview in
				// Correct.
				dragAdorner.Detach();
			}
			
			if (dragAdorner != null)
			{
				dragAdorner = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static DataTemplate GetAdornerTemplate(DependencyObject d, DragInfo dragInfo)
		{
			return GetAdornerTemplateConverter(d) != null ?
				GetAdornerTemplateConverter(d).Convert(dragInfo) :
				GetAdornerTemplate(d);
		}

		/// <summary>
		/// Static drag state shared by every element using this controller; it describes the drag
		/// that StartDrag is currently running.
		/// </summary>
		private static Window dragWindow;
		private static Point offset;
		private static Point inDragWindowOffset;
		/// <summary>
		/// Non-null only during DoDragDrop; the target handlers return early without it.
		/// </summary>
		private static DragInfo dragInfo;
		private static bool dragWindowAllowDrop;
		private static DraggedAdorner dragAdorner;
		private static FrameworkElement dragged;
		private static Point dragWindowOffset;
		private static bool isDragInitiated;
	}
}
