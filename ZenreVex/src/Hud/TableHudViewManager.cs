/*
 * Places a HUD visual tree in a window over a poker table window and keeps it matched to that
 * table's client area. It also holds three parsers that read a table name and game kind from a
 * window title. Create builds the tree, shows it through HudBaseController, sizes it, and then
 * subscribes to the controller's resize, move and close events, which each handler filters by
 * table handle. OnNewHandReceived rebuilds the tree in the same grid and OnHandUpdate refreshes
 * the existing one; both do nothing while IsHudCreated is false. The sizing code reads the client
 * area again on each call, shrinks it for replayer windows, and with scaling on lays out at a base
 * table size under a scale transform.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using ClientServerCommon;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.ParseAndProcess.Parsers;
using HudBase;
using MaterialDalronexDesign;

namespace ZenreVex.Hud
{
    public class TableHudViewManager : IDisposable
    {
        #region Private fields

        private SessionAdvanced _log;

        /// <summary>
        /// Root of the currently built visual tree, held inside grid. It is replaced on every new
        /// hand.
        /// </summary>
        private FrameworkElement _element;

        /// <summary>
        /// Handle of the table this HUD follows. Each window event handler compares the incoming
        /// handle with it.
        /// </summary>
        public IntPtr TableHwnd;

        private HudData _hudData;
        private HudViewLogical _hudVariables;

        /// <summary>
        /// Window returned by ShowHudBaseOnWindow. SetHudWindowWorkArea moves it through its
        /// Handle.
        /// </summary>
        public HwndSource HwndSource;

        /// <summary>
        /// Set only when the window source came back with a non-zero handle. It gates both update
        /// methods and is cleared by Dispose.
        /// </summary>
        public bool IsHudCreated;

        /// <summary>
        /// Outer container that is kept across hands. Its Width, Height and LayoutTransform are set
        /// by UpdateHudViewSize.
        /// </summary>
        private Grid grid;

        public HudBaseController HudBaseController;
        #endregion

        public TableHudViewManager()
        {
            // The handlers below filter this controller's events by table handle.
            HudBaseController = Workflow.Get<HudBaseController>();
        }

        #region Public methods

        public void Create(HudViewLogical hudViewLogical, HudData hudData, SessionAdvanced log)
        {
            _log = log;

            if (hudViewLogical == null) throw new ArgumentNullException("hudViewLogical");
            if (hudData == null) throw new ArgumentNullException("hudData");
            // A zero table handle is reported as an ArgumentNullException named "TableHwnd".
            if (hudData.TableHwnd == IntPtr.Zero) throw new ArgumentNullException("TableHwnd");

            TableHwnd = hudData.TableHwnd;
            _hudData = hudData;
            _hudVariables = hudViewLogical;

            Stopwatch timerSw = Stopwatch.StartNew();

            // The overall index is appended only when a DynamicMessage is present.
            _log.EnterMethod(string.Format("TableHudView.ctstr, gamenumber={0}{1}",
                hudData.Hand.GameNumber,
                hudData.DynamicMessage != null ? ", #" + hudData.DynamicMessage.IndexOverall : null));

            grid = new Grid();
            // On this first build no parent or cancel check is passed, and the element is added to
            // grid explicitly. On later hands grid itself is passed to BuildVisualTree and no Add
            // follows.
            _element = ZenreVex.DataView.ManualTreeHelper.BuildVisualTree(null, hudViewLogical, null);
            grid.Children.Add(_element);

            if (hudData.HandSource == HandSources.Replayer)
            {
                // Insets the replayer HUD by the same shadow shift that
                // CorrectClientAreaForReplayer removes from the client area.
                _element.Margin = new Thickness(MaterialWindow.ShadowMarginShift);
            }
            _element.HorizontalAlignment = HorizontalAlignment.Stretch;
            _element.VerticalAlignment = VerticalAlignment.Stretch;

            // If the source is null or has a zero handle, IsHudCreated stays false and later
            // updates are skipped. Sizing and the event subscriptions below still run.
            HwndSource = HudBaseController.ShowHudBaseOnWindow(hudData.TableHwnd, grid, ConfigHudGeneral.I.HudAreaGapX.FromDpiPixelsToPixels(), ConfigHudGeneral.I.HudAreaGapY.FromDpiPixelsToPixels(), false);
            if (HwndSource != null &&
                HwndSource.Handle != IntPtr.Zero)
            {
                IsHudCreated = true;
            }

            // Called without forceResize, so the logical view gets no OnTableSizeChanged call
            // here.
            UpdateHudViewSize();
            HudBaseController.WindowSizeChanged += OnTableWindowResized;
            HudBaseController.WindowMoved += OnTableWindowMoved;
            HudBaseController.WindowClosed += OnTableWindowClosed;

            timerSw.Stop();
            _log.LeaveMethod(string.Format("TableHudView.ctstr, {0}ms", timerSw.ElapsedMilliseconds));
        }

        public void OnNewHandReceived(HudViewLogical hudViewLogical, HudData hudData, Func<bool> toCancelHudUpdate)
        {
            if (!IsHudCreated) return;

            Stopwatch timerSw = Stopwatch.StartNew();

            _log.EnterMethod(string.Format("TableHudView.OnNewHandReceived, gamenumber={0}", hudData.Hand.GameNumber));

            LogSessions.Main.IncCounter("OnNewHandReceived");

            try
            {
                // The old element is removed before the rebuild. An exception from the build is
                // only logged, which can leave the grid without the new tree.
                grid.Children.Remove(_element);

                // The stored data is swapped before sizing, so UpdateHudViewSize reads the new
                // hand's HandSource.
                _hudData = hudData;
                _hudVariables = hudViewLogical;

                _element = ZenreVex.DataView.ManualTreeHelper.BuildVisualTree(grid, hudViewLogical, toCancelHudUpdate);

                UpdateHudViewSize();
            }
            catch (Exception ex)
            {
                _log.LogException("in TableHudView.OnNewHandReceived, tableHwnd=" + hudData.TableHwnd + ", gamenumber=" + hudData.Hand.GameNumber, ex);
            }

            timerSw.Stop();
            _log.LeaveMethod(string.Format("TableHudView.OnNewHandReceived, {0}ms", timerSw.ElapsedMilliseconds));
        }

        public void OnHandUpdate(Func<bool> toCancelHudUpdate)
        {
            if (!IsHudCreated) return;

            Stopwatch timerSw = Stopwatch.StartNew();

            _log.EnterMethod(string.Format("TableHudView.OnHandUpdate, gameNumber={0}", _hudData.Hand.GameNumber));

            LogSessions.Main.IncCounter("OnHandUpdate");

            try
            {
                // Updates the existing tree in place from the stored logical view and passes the
                // cancel check through.
                ZenreVex.DataView.ManualTreeHelper.UpdateVisualTree(_hudVariables, toCancelHudUpdate);
            }
            catch (Exception ex)
            {
                _log.LogException("in TableHudView.OnHandUpdate, tableHwnd=" + TableHwnd + ", gamenumber=" + _hudData.Hand.GameNumber, ex);
            }

            timerSw.Stop();
            _log.LeaveMethod(string.Format("TableHudView.OnHandUpdate, {0}ms", timerSw.ElapsedMilliseconds));
        }

        /// <summary>
        /// Sets the grid size and then places the window. With scaling off and a client width of
        /// 800 and gap 10, the grid is 820 wide with no transform. With scaling on, the grid is the
        /// base size plus gaps, and a client twice the base width gives scaleX 2.
        /// </summary>
        private void UpdateHudViewSize(bool forceResize = false)
        {
            try
            {
                var clintArea = WinApiHelper.GetClientArea(TableHwnd);

                _log.LogObjectValue("tableWindowArea", clintArea);

                // With no client area, nothing is resized or moved.
                if (clintArea.HasValue)
                {
                    if (_hudData.HandSource == HandSources.Replayer)
                    {
                        clintArea = CorrectClientAreaForReplayer(clintArea.Value);
                    }

                    grid.Width = (ConfigHudGeneral.I.EnableHudScaling ? HudScaleHelper.BaseTableSize.Width : clintArea.Value.Width) + 2d * ConfigHudGeneral.I.HudAreaGapX;
                    grid.Height = (ConfigHudGeneral.I.EnableHudScaling ? HudScaleHelper.BaseTableSize.Height : clintArea.Value.Height) + 2d * ConfigHudGeneral.I.HudAreaGapY;

                    if (ConfigHudGeneral.I.EnableHudScaling)
                    {
                        var scaleX = clintArea.Value.Width / HudScaleHelper.BaseTableSize.Width;
                        var scaleY = clintArea.Value.Height / HudScaleHelper.BaseTableSize.Height;
                        grid.LayoutTransform = new ScaleTransform(scaleX, scaleY);
                    }

                    SetHudWindowWorkArea();

                    // Only resize events pass forceResize. With scaling on, the transform absorbs
                    // the size change and the logical view is not told.
                    if (forceResize && !ConfigHudGeneral.I.EnableHudScaling)
                    {
                        _hudVariables.OnTableSizeChanged(new Size(clintArea.Value.Width, clintArea.Value.Height));
                    }
                }
            }
            catch (ArgumentException ex)
            {
                // Only ArgumentException is caught, and it is logged as a unique warning.
                _log.LogExceptionUnique("in TableHudController.SetHudViewSize", ex, null, Level.Warning);
            }
        }

        /// <summary>
        /// Places the HUD window so the gap surrounds the table client area on every side. The gap
        /// is multiplied by the same scale as the grid transform.
        /// </summary>
        private void SetHudWindowWorkArea()
        {
            try
            {
                var clintArea = WinApiHelper.GetClientArea(TableHwnd);

                if (clintArea.HasValue)
                {
                    if (_hudData.HandSource == HandSources.Replayer)
                    {
                        // Applies the same replayer correction as UpdateHudViewSize, so the window
                        // and the grid agree.
                        clintArea = CorrectClientAreaForReplayer(clintArea.Value);
                    }

                    var scaleX = ConfigHudGeneral.I.EnableHudScaling ? clintArea.Value.Width / HudScaleHelper.BaseTableSize.Width : 1.0;
                    var scaleY = ConfigHudGeneral.I.EnableHudScaling ? clintArea.Value.Height / HudScaleHelper.BaseTableSize.Height : 1.0;

                    // For example, with a client left of 100, width 800, gap 10 and scale 1, the
                    // window gets x 90 and width 820. Each value is truncated to int before the
                    // DPI conversion.
                    WinApiHelper.MoveWindow(HwndSource.Handle,
                        ((int)(clintArea.Value.Left - scaleX * ConfigHudGeneral.I.HudAreaGapX)).FromDpiPixelsToPixels(),
                        ((int)(clintArea.Value.Top - scaleY * ConfigHudGeneral.I.HudAreaGapY)).FromDpiPixelsToPixels(),
                        ((int)(clintArea.Value.Width + 2 * scaleX * ConfigHudGeneral.I.HudAreaGapX)).FromDpiPixelsToPixels(),
                        ((int)(clintArea.Value.Height + 2 * scaleY * ConfigHudGeneral.I.HudAreaGapY)).FromDpiPixelsToPixels(),
                        true);
                }
            }
            catch (ArgumentException ex)
            {
                _log.LogExceptionUnique("in TableHudController.SetHudViewSize", ex, null, Level.Warning);
            }
        }

        /// <summary>
        /// Инициализация размеров и положения окна в методе SetHudViewSize основывается только на значении GetClientArea, и игнорируется размер окна определенный в дизайне.
        /// Это приводит к расхождением при отображении слинков реплеера.
        /// </summary>
        /// <param name="replayerClientArea">Размер и положение клиентской области реплеера</param>
        /// <returns>Новый размер и положение клиентской области реплеера</returns>
        public static Rect CorrectClientAreaForReplayer(Rect replayerClientArea)
        {
            // For an area (0,0,800,600) and shadow shift s, the result is (s, s+30, 800-2s,
            // 570-2s). The 30 for the header comes off the height once because it is only at the
            // top.
            return new Rect(
                // По положению: горизонтально сдвигаем на величину тени окна реплеера
                replayerClientArea.Left + MaterialWindow.ShadowMarginShift,
                // По положению: вертикально сдвигаем на величину тени и высоту шапки окна реплеера
                replayerClientArea.Top + MaterialWindow.ShadowMarginShift + 30d,
                // По ширине и высоте: уменьшаем окно на сумму полей со всех сторон
                replayerClientArea.Width - (2 * MaterialWindow.ShadowMarginShift),
                replayerClientArea.Height - (2 * MaterialWindow.ShadowMarginShift) - 30d);
        }

        public void OnTableWindowMoved(IntPtr tableHwnd)
        {
            if (tableHwnd == TableHwnd)
            {
                _log.LogVerbose(string.Format("Table {0} moved", tableHwnd));
                // A move only repositions the HUD window and leaves the grid size alone.
                DispatcherHelper.InvokeIfNotSTA(SetHudWindowWorkArea, DispatcherPriority.Normal);
            }
        }

        private void OnTableWindowResized(IntPtr tableHwnd)
        {
            if (tableHwnd == TableHwnd)
            {
                _log.LogVerbose(string.Format("Table {0} resized", tableHwnd));
                // Passes forceResize so that, without scaling, the logical view learns the new
                // table size.
                DispatcherHelper.InvokeIfNotSTA(() => UpdateHudViewSize(true), DispatcherPriority.Normal);
            }
        }

        private void OnTableWindowClosed(IntPtr tableHwnd)
        {
            if (tableHwnd == TableHwnd)
            {
                _log.LogVerbose(string.Format("Table {0} closed", tableHwnd));

                // Closing only unsubscribes. The window source stays alive and IsHudCreated stays
                // set until Dispose. Removing a handler that is already gone is a no-op for C#
                // events, so a later Dispose does no harm.
                HudBaseController.WindowSizeChanged -= OnTableWindowResized;
                HudBaseController.WindowMoved -= OnTableWindowMoved;
                HudBaseController.WindowClosed -= OnTableWindowClosed;
            }
        }

        #endregion

        #region IDisposable implementation

        /// <summary>
        /// Event handlers are removed here as well as when the table window reports closing.
        /// </summary>
        public void Dispose()
        {
            // Cleared first, so update calls made after disposal return at once.
            IsHudCreated = false;

            HudBaseController.WindowSizeChanged -= OnTableWindowResized;
            HudBaseController.WindowMoved -= OnTableWindowMoved;
            HudBaseController.WindowClosed -= OnTableWindowClosed;

            if (HwndSource != null)
            {
                HwndSource.Dispose();
            }

            // The references are dropped while grid and the controller reference are kept.
            _element = null;
            _hudVariables = null;
            _hudData = null;
        }

        #endregion
    }

    public class TableTitleDataHelperMPN : ITableTitleDataHelper
    {
        public TableTitleData GetData(string tableTitle)
        {
            // MPN titles are: "Table 3P-0064132068-NL Hold`em YourTableName-$0.01", "Blaze Table 5P-0068477650-PLO Omaha YourTableName-$0.01", "Blaze Table 4P-0068615099-NL DeepStack YourTableName-$0.01"

            var res = new TableTitleData { TableTitle = tableTitle };

            // Each flag is set by the callback passed to On for its keyword. "Table " marks a
            // tournament and "Blaze" marks zoom; every sample title above contains "Table ".
            new StringReader(tableTitle)
                .On("Cap", (r) => res.IsCap = true)
                .On("Omaha", (r) => res.IsOmaha = true)
                .On("Fixed", (r) => res.IsLimit = true)
                .On("Pot Limit", (r) => res.IsPotLimit = true)
                .On("Table ", _ => res.IsTourney = true)
                .On("Blaze", _ => res.IsZoom = true);

            // Hold'em is just the negation of Omaha, so any title without "Omaha" counts as
            // Hold'em.
            res.IsHoldem = !res.IsOmaha;
            // Tournament titles take the trimmed text after the last '-'. Other titles take the
            // text between the second-to-last and the last '-'; for "Foo-Bar-$0.01" that is "Bar".
            res.TableName = res.IsTourney ? tableTitle.FromLastToEnd("-").Trim() : new StringReader(tableTitle).SkipTo(tableTitle.LastIndexOf('-', tableTitle.LastIndexOf('-') - 1)).Skip(1).ReadUntil('-').Trim();

            return res;
        }
    }

    public class TableTitleDataHelperWPN : ITableTitleDataHelper
    {
        public TableTitleData GetData(string tableTitle)
        {
            // WPN titles are: "Nickelodeon [NL] Cap (6 Max) - PlayerName", "Nickelodeon [NL] Cap (6 Max)", "newsplash4 [NL] Fixed - PlayerName"

            var res = new TableTitleData { TableTitle = tableTitle };
            // The name is everything before the first '-', so the player suffix is dropped; a name
            // that itself holds '-' is cut short. The kinds are looked for before the name is read
            // past, in the name.
            new StringReader(tableTitle)
                .On("Cap", (r) => res.IsCap = true)
                .On("Omaha", (r) => res.IsOmaha = true)
                .On("Fixed", (r) => res.IsLimit = true)
                .On("Pot Limit", (r) => res.IsPotLimit = true)
                .On("Table ", _ => res.IsTourney = true)
                .ReadUntil('-', x => res.TableName = (x ?? tableTitle).Trim());

            // As for MPN, any title not marked Omaha is treated as Hold'em.
            res.IsHoldem = !res.IsOmaha;
            return res;
        }
    }

    public class TableTitleDataParserWinamax : ITableTitleDataHelper
    {
        public TableTitleData GetData(string tableTitle)
        {
            // Winamax titles are: "GuerreTable6-3039347/Hold`em Nolimit/Winamax.fr", "PerroSalchicheroTable31-3173723/Omaha Pot Limit/Winamax.fr"
            var res = new TableTitleData { TableTitle = tableTitle };
            // The name is the part before the first '/', e.g. "GuerreTable6-3039347".
            new StringReader(tableTitle)
                .ReadUntil('/', x => res.TableName = x.Trim())
                .On("Omaha", x => res.IsOmaha = true)
                .On("Tournament", x => res.IsTourney = true);
            // "Omaha" and "Tournament" are looked for after the name is read past, in the game and
            // site parts; any non-Omaha title is marked Hold'em.
            res.IsHoldem = !res.IsOmaha;
            return res;
        }
    }
}
