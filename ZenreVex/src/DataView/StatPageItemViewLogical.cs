/*
 * Handles one statistic item of a player's stats view, mostly inside a table HUD. On a top-level
 * HUD item (not inside a popup), the root view becomes draggable on a canvas. Each drag step is
 * turned into a delta measured as a fraction of the table's client area. That delta is stored in
 * the HUD delta config and published as StatPageItemMovedInHud. Every other live item with equal
 * HudDeltaParams receives the event and shifts by the same fraction of its own table. A left click
 * on any HUD item opens the main statistics popup for Player.
 */
using Common;
using ClientServerCommon;
using static ZenreVex.Common.LogSessions;
using ZenreVex.Config;
using ZenreVex.Hud;
using ZenreVex.Model;
using ZenreVex.Poker;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.DataView
{
    public class StatPageItemViewLogical : BorderLogical
    {
        public StatPageItem StatPageItem { get; set; }
        public StatisticsViewData Data { get; set; }
        /// <summary>
        /// Fixed at construction; decides whether the item takes part in HUD dragging and whether
        /// it follows other items' moves.
        /// </summary>
        readonly StatisticsViewContext viewContext;

        /// <summary>
        /// Items whose HudDeltaParams are equal move as one group, and these params are the key
        /// under which drag deltas are stored.
        /// </summary>
        public HudDeltaParams HudDeltaParams { get; set; }

        public int SeatNmbInHud { get; set; }
        public NicknameRoom Player { get; set; }

        public StatPageItemViewLogical(StatPageItem statPageItem, StatisticsViewData data, StatisticsViewContext viewContext)
        {
            StatPageItem = statPageItem;
            Data = data;
            this.viewContext = viewContext;

            // Items inside an inner popup neither subscribe nor become draggable, so they stay
            // where their popup lays them out.
            if (viewContext.IsHud && !viewContext.IsInnerPopup)
            {
                // Held weakly, so the item of a HUD that was replaced is not kept alive by the
                // event and stops listening once collected.
                var weakThis = new WeakReference<StatPageItemViewLogical>(this);
                var movedEvent = Workflow.EventAggregator.GetEvent<StatPageItemMovedInHud>();
                // Declared as null first so the lambda can refer to itself when it unsubscribes.
                Action<StatPageItemMovedInHudEventArgs> handler = null;
                handler = x =>
                {
                    StatPageItemViewLogical item;
                    if (weakThis.TryGetTarget(out item))
                        item.OnStatPageItemMovedInHud(x);
                    else
                        movedEvent.Unsubscribe(handler);
                };
                movedEvent.Subscribe(handler);
            }
        }

        public override FrameworkElement GetRootView()
        {
            var result = base.GetRootView();

            if (viewContext.IsHud)
            {
                if (!viewContext.IsInnerPopup)
                {
                    MovingHelper.SetEnabled(result, true);
                    MovingHelper.SetMoveByLeftMouse(result, true);
                    MovingHelper.SetMoveByRightMouse(result, true);
                    MovingHelper.SetContainerType(result, MovingHelper.ContainerTypes.Canvas);

                    // Checked on each move, so locking the HUD stops dragging at once without
                    // rebuilding the view.
                    MovingHelper.SetCondition(result, () => !ConfigHudGeneral.I.IsHudLocked);
                    MovingHelper.SetPublishBoolEventContinuosly(result, true);
                    MovingHelper.AddMovedHandler(result, OnStatPageItemMoved);
                    // The moves are kept step by step and saved once the item is let go; the
                    // release of a drag is marked handled.
                    result.AddHandler(UIElement.MouseUpEvent, new MouseButtonEventHandler((s, e) => ConfigHudDeltas.I.Save()), true);
                }

                // Inner-popup items get the click handler too, even though they are not draggable.
                result.MouseLeftButtonDown += OnLeftMouseDown;
                result.Cast<Border>().Background = "#01000000".ToBrush(); // do not remove it! for mouse events
            }

            return result;
        }

        void OnStatPageItemMovedInHud(StatPageItemMovedInHudEventArgs x)
        {
            // RootView is null until the view has been built, and then there is nothing to shift.
            if (RootView != null)
                ShiftByMovedItem(x, RootView);
        }

        void ShiftByMovedItem(StatPageItemMovedInHudEventArgs x, FrameworkElement rootView)
        {
            // The dragged item has already moved itself, so shifting it again would double the
            // move.
            if (x.StatPageItemViewLogical == this) return;

            if (ApplicationBase.IsInHelpMode) return;

            var hudDelta = x.StatPageItemViewLogical.HudDeltaParams;

            // && binds tighter than ||, so an item returns when its params differ. It also returns
            // when replayer sync is off and one item is in the replayer while the other is not.
            if (!hudDelta.Equals(HudDeltaParams) ||
                !ConfigReplayer.I.SynscronizeHUDWithRealGame && viewContext.IsReplayer != x.StatPageItemViewLogical.viewContext.IsReplayer) return;

            var gta = viewContext.TableHudManager?.GetTableClientArea();
            if (gta == null) return;

            var gtaSize = new Size(gta.Value.Width, gta.Value.Height);

            // The delta is a fraction of the table area, so tables of different sizes move in
            // proportion; for example, a delta.X of 0.05 on an 800-pixel-wide table shifts 40
            // pixels.
            rootView.ShiftMargin(gtaSize.Width * x.Delta.X, gtaSize.Height * x.Delta.Y);
        }

        void OnStatPageItemMoved(object sender, MovingHelper.MovedEventArgs args)
        {
            if (ApplicationBase.IsInHelpMode) return;
            try
            {
                Border child = (Border)sender;
                FrameworkElement inner = (FrameworkElement)child.Child;

                var gta = viewContext.TableHudManager?.GetTableClientArea();
                var parentGrid = child.FindParent<Grid>();
                if (gta == null || parentGrid == null) return;

                var gtaSize = new Size(gta.Value.Width, gta.Value.Height);
                // For example, a 20-pixel drag on an 800-pixel-wide area gives a delta.X of 0.025.
                var delta = new Point(args.Delta.X / gtaSize.Width, args.Delta.Y / gtaSize.Height);

                // When the item leaves the parent grid, its margin is clamped back inside the
                // grid.
                if (child.Margin.Left < 0 || child.Margin.Top < 0 ||
                    child.Margin.Left + inner.ActualWidth > parentGrid.ActualWidth ||
                    child.Margin.Top + inner.ActualHeight > parentGrid.ActualHeight)
                {
                    var oldMargin = child.Margin;
                    child.Margin = new Thickness(
                        Math.Min(parentGrid.ActualWidth - inner.ActualWidth, Math.Max(0d, child.Margin.Left)),
                        Math.Min(parentGrid.ActualHeight - inner.ActualHeight, Math.Max(0d, child.Margin.Top)),
                        0d, 0d);
                    // The clamp correction is added so the stored and published delta match where
                    // the item really sits; a Left of -30 clamped to 0 on an 800-pixel table adds
                    // 0.0375.
                    delta = delta.Shift((child.Margin.Left - oldMargin.Left) / gtaSize.Width,
                        (child.Margin.Top - oldMargin.Top) / gtaSize.Height);
                }

                ConfigHudDeltas.I.AddDelta(HudDeltaParams, delta);
                Workflow.EventAggregator.GetEvent<StatPageItemMovedInHud>()
                    .Publish(new StatPageItemMovedInHudEventArgs { StatPageItemViewLogical = this, Delta = delta, });
            }
            catch (Exception ex)
            {
                // On failure nothing is stored or published for this step.
                Common.LogSessions.Hud.LogExceptionUnique("in OnStatPageItemMoved", ex);
            }
        }

        void OnLeftMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (HudManager.IsPopupsDisabled) return;

            var playersToShow = Player;

            // The popup gets a fresh context that carries only the restriction flag, so it is not
            // treated as a HUD.
            StatisticsPopupService.ShowMainPopup(playersToShow.Nickname, playersToShow.Room, Data.GameTypeOption, new StatisticsViewContext
            {
                IsRestrictionsApllied = viewContext.IsRestrictionsApllied
            });
        }
    }
}
