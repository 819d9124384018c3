/*
 * Tracks a stat page item as it is dragged and picks the stat page it will be dropped into.
 * OnDragStarted must run first, because it records the item's old parents, its descendants and the
 * candidate popup items that the other two methods rely on. On each move, OnDragDelta picks the
 * page under the item's centre, sets WantsReceiveItem on that page and clears it on the others.
 * OnDragCompleted clamps the item's bounds into the chosen page and then moves the item there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using Math = System.Math;

namespace ZenreVex.PopupHudEditor
{
	public class StatPageItemDragObserver : IDragObserver
	{
		private readonly StatPageItemViewModel dragedStatPageItem;
		/// <summary>
		/// Filled from GetAllChildren, so it holds the dragged item's descendants; OnDragDelta
		/// skips them so the item cannot be dropped into itself.
		/// </summary>
		private List<object> draggedItemParents;
		private StatPageViewModel dragedItemParent;
		private List<StatPageItemViewModel> suitablePopupItems;
		private StatPageItemViewModel oldParentStatPageItem;
		private StatPageViewModel oldParentStatPage;
		private StatPageViewModel newParentStatPage;

		public StatPageItemDragObserver(StatPageItemViewModel dragedStatPageItem)
		{
			this.dragedStatPageItem = dragedStatPageItem;
		}

		public void OnDragCompleted()
		{
			// No target was found in the last OnDragDelta, so the item keeps its current parent.
			if (newParentStatPage == null)
			{
				return;
			}

			StatPageItemViewModel newParentStatPageItem = ViewModelTreeHelper.FindParent<StatPageItemViewModel>(newParentStatPage);
			Rect newParentBounds;
			if (newParentStatPageItem == null)
			{
				// With no enclosing item, positions are measured from the origin, and the infinite
				// size means the right and bottom clamps below never apply.
				newParentBounds = new Rect(0, 0, double.PositiveInfinity, double.PositiveInfinity);
			}
			else
			{
				// Shifted by the content gap so that the target's origin is its content area
				// rather than its outer frame.
				newParentBounds = newParentStatPageItem.GetBoundsRelativeToRoot().Shift(
					newParentStatPageItem.GetGapBetweenContent().Left,
					newParentStatPageItem.GetGapBetweenContent().Top);
			}

			Rect dragedItemBounds = dragedStatPageItem.GetBoundsRelativeToRoot();
			// Positions become relative to the target with a margin of 2, then a margin of 10 on
			// the far side; e.g. item X 150 and width 80 in a parent at 0 with width 200 gives 230
			// > 190, so x = 110.
			double x = Math.Max(2, dragedItemBounds.X - newParentBounds.X);
			double y = Math.Max(2, dragedItemBounds.Y - newParentBounds.Y);
			if (x + dragedItemBounds.Width > newParentBounds.Width - 10)
			{
				x = newParentBounds.Width - dragedItemBounds.Width - 10;
			}

			if (y + dragedItemBounds.Height > newParentBounds.Height - 10)
			{
				y = newParentBounds.Height - dragedItemBounds.Height - 10;
			}

			// Max is applied again because the far-side clamp can go below 2 when the item is
			// wider than the parent minus its margins.
			dragedStatPageItem.SetBounds(new Rect(Math.Max(2, x), Math.Max(2, y), dragedItemBounds.Width, dragedItemBounds.Height));

			StatPageViewModel oldParent = dragedStatPageItem.Parent as StatPageViewModel;

			using (new UndoTransaction(oldParent.UndoRedoManager, ""))
			{
				oldParent.RemoveItem(dragedStatPageItem);
				newParentStatPage.AddItem(dragedStatPageItem, true).IsSelected = true;
			}

			newParentStatPage.WantsReceiveItem = false;
		}

		public void OnDragStarted()
		{
			oldParentStatPageItem = dragedStatPageItem.GetAllParents().OfType<StatPageItemViewModel>().FirstOrDefault();

			if (oldParentStatPageItem != null)
			{
				oldParentStatPage =
					oldParentStatPageItem.GetAllParents().OfType<StatPageViewModel>().FirstOrDefault();
			}

			// The last StatPageViewModel in the parent chain; its items are searched for drop
			// targets.
			dragedItemParent = dragedStatPageItem.GetAllParents().OfType<StatPageViewModel>().Last();
			suitablePopupItems = dragedItemParent.GetAllItems().Where(x => x.Content is PopupViewModel && x.Content.Cast<PopupViewModel>().SelectedStatPage != null)
				.ToList();
			// Reversed so that OnDragDelta tests the later items of GetAllItems first and stops at
			// the first hit.
			suitablePopupItems.Reverse();
			draggedItemParents = dragedStatPageItem.GetAllChildren().ToList();
		}

		public void OnDragDelta()
		{
			// Reset on every move so that no earlier target survives once the centre leaves all
			// popups.
			newParentStatPage = null;

			// where dragged item is
			using IEnumerator<StatPageItemViewModel> enumerator = suitablePopupItems
				.Where(x => x != dragedStatPageItem && x != oldParentStatPageItem && !draggedItemParents.Contains(x)).GetEnumerator();
			while (enumerator.MoveNext())
			{
				StatPageItemViewModel popupItem = enumerator.Current;
				Rect currentStatPageOutline = popupItem.GetVisibleBoundsRelativeToRoot();
				PopupViewModel popupViewModel = popupItem.Content.Cast<PopupViewModel>();

				Point dragedItemCenter = dragedStatPageItem.GetBoundsRelativeToRoot().Center();
				// The centre must be inside this popup but not inside any popup nested on its
				// selected page, so a nested popup under the centre is left to its own entry.
				if (currentStatPageOutline.Contains(dragedItemCenter) && popupViewModel.SelectedStatPage != null &&
					popupViewModel.SelectedStatPage.StatPageItems
						.Where(x => x.Content is PopupViewModel).All(x => !x.GetVisibleBoundsRelativeToRoot().Contains(dragedItemCenter)))
				{
					popupViewModel.SelectedStatPage.WantsReceiveItem = true;
					newParentStatPage = popupViewModel.SelectedStatPage;
					break;
				}

			}

			// The centre passing the old parent's width or height, or the top-left going more than
			// 10 above or left of it, targets the old parent's page and overrides any match above.
			if (oldParentStatPageItem != null &&
			    (dragedStatPageItem.Bounds.Center.X > oldParentStatPageItem.Bounds.Width ||
			     dragedStatPageItem.Bounds.Center.Y > oldParentStatPageItem.Bounds.Height || dragedStatPageItem.Bounds.X < -10 ||
			     dragedStatPageItem.Bounds.Y < -10))
			{
				newParentStatPage = oldParentStatPage;
				newParentStatPage.WantsReceiveItem = true;
			}

			// Clears the flag on every candidate page other than the chosen target.
			suitablePopupItems.Select(x => x.Content).Cast<PopupViewModel>().Select(x => x.SelectedStatPage)
				.NotEqual(newParentStatPage).ForEach(x => x.WantsReceiveItem = false);

			// The old parent's page is not always among the candidates, so its flag is cleared
			// separately.
			if (newParentStatPage != oldParentStatPage && oldParentStatPage != null)
			{
				oldParentStatPage.WantsReceiveItem = false;
			}
		}
	}
}
