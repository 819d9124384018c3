/*
 * Builds a hover-enabled preflop hand diagram and its popups. Construction picks one size, reads
 * the filter's diagram data for the player and turns it into per-cell render data: combined call
 * and raise hands when the alternative range is shown, otherwise only raise or only call hands.
 * GetRootView draws those cells over a background and under an overlay, optionally clipped to
 * rounded corners. AddChild, RemoveChild and GetChildrenViews rely on that element tree. Hovering
 * a cell opens a hand-list window, and the popup tree helper records parent and child links so
 * that mouse-leave can close the right popups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.DataModel;
using ZenreVex.Database;
using ZenreVex.Hud;
using MaterialDalronexDesign;

namespace ZenreVex.DataView
{
	public class PreflopDiagramViewLogical : GridLogical
	{
		private readonly PreflopDiagramOptions options;
		private readonly StatisticsViewData statViewData;
		private readonly StatisticsViewContext viewContext;
		private readonly bool isInverted;
		private readonly int preflopActionId;
		private bool? isLastPlayersActionRaise;
		/// <summary>
		/// Passed through to the data proxy together with the inversion flag and action id to
		/// select which hands reach the diagram.
		/// </summary>
		private readonly bool[] inDiagramActionIds;
		/// <summary>
		/// Captured once in the constructor, so the corner-radius test gives the same tree shape in
		/// GetRootView, AddChild, RemoveChild and GetChildrenViews.
		/// </summary>
		private PreflopDiagramSize size;
		/// <summary>
		/// Cells are only ever added in RecreateCellsRenderData2. Nothing is added when the proxy
		/// or the filter is null.
		/// </summary>
		private List<PreflopDiagramCellRenderData> Cells = new List<PreflopDiagramCellRenderData>();
		/// <summary>
		/// Static, so one brush cache is shared by every diagram instance.
		/// </summary>
		public static BrushCache PreflopDiagramBrushCache;

		static PreflopDiagramViewLogical()
		{
			PreflopDiagramBrushCache = new BrushCache();
		}

		#region Logic

		public PreflopDiagramViewLogical(PreflopDiagramOptions options,
			StatisticsViewData statViewData,
			StatisticsViewContext viewContext,
			bool isInverted, 
			int preflopActionId, 
			bool[] inDiagramActionIds)
		{
			this.options = options;

			this.statViewData = statViewData;
			this.viewContext = viewContext;

			this.size = PreflopDiagramSizeManager.CurrentSize;
			
			this.isInverted = isInverted;
			this.preflopActionId = preflopActionId;
			this.inDiagramActionIds = inDiagramActionIds;
			RecreateCellsRenderData2();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override FrameworkElement UpdateRootView(FrameworkElement rootView)
		{
			return GetRootView();
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RecreateCellsRenderData()
		{
			// The last cell's hand id is used as a marker: the cells are rebuilt only if no
			// existing cell holds that id yet. A null chain or an id of zero leaves the cells
			// untouched.
			int? lastHandId = statViewData.GameTypeStatData?.GetStatData(options.FilterId)
									?.PreflopDiagramData?.PreflopCellDatas?.LastOrDefault()
									.HandId;

			if (lastHandId.HasValue && lastHandId.Value != 0 && !Cells.Any(x => x.CallHands.Contains(lastHandId.Value) || x.RaiseHands.Contains(lastHandId.Value)))
			{
				RequiresUpdate = true;
				Cells.Clear();

				RecreateCellsRenderData2();
			}
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RecreateCellsRenderData2()
		{
			// Any null along this chain yields a null proxy and leaves Cells unchanged.
			var proxy = statViewData.GameTypeStatData?.GetStatData(options.FilterId)
				?.GetPreflopDiagramData()
				?.GetDataProxy(isInverted, preflopActionId, !viewContext.IsRangeResearchReport, inDiagramActionIds);
			if (proxy != null)
			{
				var f = MultyEntityExtensions.GetEntity<Filter>(options.FilterId);

				if (f != null)
				{
					bool displayAlternativeRange = IsLastPlayersActionRaiseChanged(viewContext, options, f);
					// Read from the filter only on the first build and cached for the life of this
					// instance.
					if (!isLastPlayersActionRaise.HasValue)
					{
						isLastPlayersActionRaise = f.IsLastPlayersActionRaise();
					}

					if (displayAlternativeRange)
					{
						var maxCallHandsPerCell = GetMaxHandsPerCell(proxy.CallHands);
						var maxRaisedHandsPerCell = GetMaxHandsPerCell(proxy.RaiseHands);
						
						// Each cell key found in either dictionary gets one cell. GetHands
						// supplies that cell's list for each action.
						foreach (var key in proxy.CallHands.Select(x => x.Key).Union(proxy.RaiseHands.Select(x => x.Key)).Distinct())
						{
							Cells.Add(new PreflopDiagramCellRenderData(
								key,
								proxy.GetHands(true, key),
								proxy.GetHands(false, key),
								maxCallHandsPerCell,
								maxRaisedHandsPerCell,
								isLastPlayersActionRaise.Value,
								statViewData.Player,
								true,
								size,
								null));
						}
					}
					else if (isLastPlayersActionRaise.Value)
					{
						// Raise-only mode: call hands are empty and the call scale is 0.
						var maxRaisedHandsPerCell = GetMaxHandsPerCell(proxy.RaiseHands);
						foreach (var pair in proxy.RaiseHands)
						{
							Cells.Add(new PreflopDiagramCellRenderData(
								pair.Key, 
								pair.Value,
								new List<int>(),
								0,
								maxRaisedHandsPerCell,
								true,
								statViewData.Player,
								false,
								size,
								null));
						}

					}
					else
					{
						// Call-only mode: raise hands are empty and the raise scale is 0.
						var maxCallHandsPerCell = GetMaxHandsPerCell(proxy.CallHands);
						foreach (var pair in proxy.CallHands)
						{
							Cells.Add(new PreflopDiagramCellRenderData(
								pair.Key,
								new List<int>(),
								pair.Value,
								maxCallHandsPerCell,
								0,
								false,
								statViewData.Player,
								false,
								size,
								null));
						}
					}
				}
			}
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetMaxHandsPerCell(Dictionary<byte, List<int>> hands)
		{
			// Averages count divided by cell weight over all cells. For example, 6 hands in a
			// weight-6 cell gives 1.0 and 2 hands in a weight-4 cell gives 0.5, so the result is
			// 1.5 / 2 = 0.75. An empty dictionary divides 0 by 0 and gives NaN.
			return hands.Sum(x => (double)x.Value.Count / (double)PreflopDiagramHelper.GetCellWeight(x.Key)) / hands.Count;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsLastPlayersActionRaiseChanged(StatisticsViewContext viewContext, PreflopDiagramOptions options, Filter f)
		{
			// Each configuration switch turns the alternative range off for its own view context.
			// Only the filter's BuildSecondDiagram setting decides when no switch applies.
			if (viewContext.IsHud && !ConfigPreflopDiagram.I.DisplayAlternativeRangeInHUD)
				return false;
			
			if (!ConfigPreflopDiagram.I.DisplayAlternativeRangeInPopups && viewContext.IsMainPopup)
				return false;

			if (!ConfigPreflopDiagram.I.DisplayAlternativeRangeInStatInfo && viewContext.IsStatsPopup)
				return false;

			// In the stats popup, a separate alternative range also disables the combined display.
			if (ConfigPreflopDiagram.I.SeparateAlternativeRangeInStatInfo && viewContext.IsStatsPopup)
				return false;
			
			return f == null || f.BuildSecondDiagram;
		}

		#endregion


		#region Graphic

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override FrameworkElement GetRootView()
		{
			var root = new SimpleGrid();
			root.Width = size.Edge;
			root.Height = size.Edge;
			root.Background = PreflopDiagramBrushProvider.GetBackgroundBrush(options.SizeId);

			// Each cell edge is Edge / 13, so an Edge of 260 gives 20-unit cells.
			var diagramData = new PreflopDiagramDataRendered(Cells, size.Edge / 13d, PreflopDiagramBrushCache, size);
			DrawnElementMouseEvents.SetEnabled(diagramData, true);
			DrawnElementMouseEvents.AddMouseHoverDrawnElementHandler(diagramData, new DrawnElementMouseEvents.DrawnElementRoutedEventHandler(OnMouseOverOnDrawnElement));
			diagramData.MouseLeave += PopupTreeHelper.OnMousLeaveRootElement;
			root.Children.Add(diagramData);

			// The overlay drawn above the cells is not hit-testable, so hover events still reach
			// the cells below it.
			var f = new Rectangle();
			f.Fill = PreflopDiagramBrushProvider.GetForegroundBrush(size.Id);
			f.IsHitTestVisible = false;

			if (size.ShowCardMarkers)
			{
				f.Margin = new Thickness(-10, -10, 0, 0);
			}

			root.Children.Add(f);
			
			// Without a corner radius the tree is root → cells. Otherwise it is outer grid →
			// ClippingBorder → root → cells, and the other layout methods walk that same path.
			if (size.CornerRadius.IsAlmostZero(0.00001))
			{
				RootView = root;
				return root;
			}
			else
			{
				var clippingBorder = new ClippingBorder();
				clippingBorder.CornerRadius = new CornerRadius(size.CornerRadius);
				clippingBorder.Child = root;
				return new SimpleGrid()
				{
					Children = { clippingBorder }
				};
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void AddChild(FrameworkElement rootView, FrameworkElement child)
		{
			if (size.CornerRadius.IsAlmostZero(0.00001))
			{
				rootView.Cast<SimpleGrid>().Children.Add(child);
			}
			else
			{
				// Goes through the border to the inner grid, so children are placed inside the
				// clipped area.
				SimpleGrid cast = rootView.Cast<SimpleGrid>().Children[0].Cast<Border>().Child.Cast<SimpleGrid>();

				cast.Children.Add(child);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IEnumerable<FrameworkElement> GetChildrenViews(FrameworkElement rootView)
		{
			// Yields one element, the cell diagram, which is the inner grid's first child.
			yield return size.CornerRadius.IsAlmostZero(0.00001) ? 
					rootView.Cast<SimpleGrid>().Children[0].Cast<FrameworkElement>() : 
					rootView.Cast<SimpleGrid>().Children[0].Cast<Border>().Child.Cast<SimpleGrid>().Children[0].Cast<FrameworkElement>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RemoveChild(FrameworkElement rootView, FrameworkElement child)
		{
			if (size.CornerRadius.IsAlmostZero(0.00001))
			{
				rootView.Cast<SimpleGrid>().Children.Remove(child);
			}
			else
			{
				SimpleGrid cast = rootView.Cast<SimpleGrid>().Children[0].Cast<Border>().Child.Cast<SimpleGrid>();

				cast.Children.Remove(child);
			}
		}

		#region Popup

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OnPopupWidnowMouseLeave(object sender, MouseEventArgs e)
		{
			var pw = (PopupWindow)sender;

			var id = PopupTreeHelper.GetGuid(pw);

			var underMouseElement = HitTestHelper.GetElementUnderMouse();

			// Nothing under the mouse, such as the desktop, closes this whole popup tree.
			if (underMouseElement == null)
			{
				PopupTreeHelper.ClosePopupsTree(id);
				return;
			}
			else if (underMouseElement.Equals(PopupTreeHelper.GetParentElement(pw)))
			{
				// Back on the parent diagram, the popup stays open only while the mouse is over
				// the same drawn cell that opened it.
				var hitedDrawnElementUnderMouse = underMouseElement.Cast<IDrawnElementsHitTester>().GetHitedDrawnElement(e.GetPosition(underMouseElement));
				if (hitedDrawnElementUnderMouse != PopupTreeHelper.GetParentDrawnElement(pw))
				{
					PopupTreeHelper.CloseAllChildPopupsOfParentWindow(underMouseElement);
				}
				return;
			}
			else
			{
				// Over another window, only that window's child popups close. Outside any window,
				// the tree closes.
				var windowUnderMouse = underMouseElement.FindParentWindow();
				if (windowUnderMouse == null)
				{
					PopupTreeHelper.ClosePopupsTree(id);
					return;
				}
				else
				{
					PopupTreeHelper.CloseAllChildPopups(windowUnderMouse);
				}
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMouseOverOnDrawnElement(object sender, DrawnElementEventArgs e)
		{
			UIElement rootElement = (UIElement)sender;

			// HUD popups can be globally disabled.
			if (viewContext.IsHud && HudManager.IsPopupsDisabled)
				return;

			// Each drawn cell carries its hand ids as a list of ints.
			var hands = e.DrawnElement.Cast<List<int>>();

			// The popup of any previously hovered cell closes before a new one opens.
			PopupTreeHelper.CloseAllChildPopupsOfParentWindow(rootElement);

			// The range research report converts only the first 30 hands.
			var handsList = viewContext.IsRangeResearchReport
				? HandsFromDatabaseProvider.ToHandsFromDatabase(hands.Take(30), true, true)
				: HandsFromDatabaseProvider.ToHandsFromDatabase(hands, true, true);
			var nickname = viewContext.IsHerosStatisticsMode ? viewContext.HeroName : statViewData.Nickname;

			var popup = new PopupWindow(5, 5)
			{
				Content = new HandListView(handsList, nickname, (FilterGroup)null, (IEnumerable<NoteGroup>)viewContext.NoteGroups, options.FilterId)
			};

			// Wraps the popup so it fits the working area and moves by left drag, pins on right
			// click or after being moved, and closes on left click.
			Window window = WindowAttachedProperties.ToCloseOnLeftClick<Window>(
				PinableWindowHelper.ToPinOnMoved<Window>(
					PinableWindowHelper.ToPinOnRightClick<Window>(
						MovingHelper.ToMoveWindowByLeftMouse<Window>(
							WindowsPositionHelper.ReduceHeightToFitWorkingArea(popup), true)),
					true),
				true,
				null);

			// These links let OnPopupWidnowMouseLeave find this window's parent element and the
			// cell it came from.
			PopupTreeHelper.SetGuid(rootElement, window);
			PopupTreeHelper.SetParentElement(window, rootElement);
			PopupTreeHelper.SetChildPopupWindow(rootElement, window);
			PopupTreeHelper.SetParentDrawnElement(window, e.DrawnElement);

			var parentWindow = rootElement.FindParentWindow();
			if (parentWindow != null)
			{
				// Also registering the popup on the enclosing window lets that window's child
				// popups be closed as a group.
				PopupTreeHelper.SetChildPopupWindow(parentWindow, window);
			}

			window.Show();
			// The leave handler is attached after Show, for every popup this method opens.
			window.MouseLeave += OnPopupWidnowMouseLeave;
		}
		#endregion

		#endregion
	}
}
