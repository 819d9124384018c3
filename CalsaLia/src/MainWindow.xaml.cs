/*
 * Receives WM_COPYDATA messages that other processes send to this window. Each payload is decoded
 * as a string according to the numeric tag in dwData, then handed either to DynamicMessageParser
 * or to the caption helper, and the resulting hand goes to the HUD manager. Messages are ignored
 * until five seconds after loading, when OnStartupDelayElapsed sets the flag that WndProc checks.
 * Loading also records the loading time in telemetry and publishes ApplicationLoaded, and a timer
 * flushes telemetry every ten seconds. Both handlers number hands with shared static counters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using MaterialDalronexDesign;
using Common;
using Gurock.SmartInspect;
using ZenreVex;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Hud;
using ZenreVex.Telemetry;
using Microsoft.Practices.Prism.Events;
using System.Timers;

namespace CalsaLia
{
    public partial class MainWindow :  MaterialWindow
    {
        /// <summary>
        /// The interval is in milliseconds. System.Timers.Timer raises Elapsed on a thread-pool
        /// thread, not the UI thread.
        /// </summary>
        readonly Timer _flushTelemetricTimer = new Timer(10000);

        public MainWindow()
        {
            InitializeComponent();

            // The HUD manager and registry helper come from Workflow, so both must be registered
            // before the window is constructed.
            _hudManager = Workflow.Get<HudManager>();
            _regHelper = Workflow.Get<IRegHelper>();
            _dynamicHandHelper = new DynamicHandHelperPartyCaption(_regHelper);

            // OnMainWindowLoaded unsubscribes itself, so its startup sequence runs only once.
            Loaded += OnMainWindowLoaded;
            Closing += OnMainWindow_Closing;

            _flushTelemetricTimer.Elapsed += (s, e) => Telemetric.Main.Flush();
            _flushTelemetricTimer.Start();
        }

        private void OnMainWindow_Closing(object sender, CancelEventArgs e)
        {
            // ShutDown is called only when IsShuttingDown is false, so closing the window during a
            // shutdown already under way does not start another.
            if (!ApplicationHelper.IsShuttingDown)
                ApplicationHelper.ShutDown();
        }

        public const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// Read from lParam with Marshal.PtrToStructure. dwData is the sender's tag, cbData the
        /// payload size in bytes, and lpData points to the payload.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// This static serves as the dwData tag that routes a message to SideSoftware.ActiveProc.
        /// </summary>
        static IntPtr lastActiveProcWidth = new IntPtr(0x0101);
        /// <summary>
        /// Returned to the sender after a message with the ActiveProc tag is handled.
        /// </summary>
        static IntPtr lastResizeHotk5State = new IntPtr(0x0101);

        const int IntPtrDefaultSize = 4096;
        /// <summary>
        /// Payloads up to 4096 bytes are copied into this reused buffer; larger ones get a new
        /// array in ReadCopyDataString.
        /// </summary>
        readonly byte[] _intPtrReadByteBuffer = new byte[IntPtrDefaultSize];

        IDynamicHandHelper _dynamicHandHelper;
        IRegHelper _regHelper;
        HudManager _hudManager;
        /// <summary>
        /// Both counters start at 1. The dynamic counter is pre-incremented, so the first hand is
        /// numbered 2; the caption counter is post-incremented, so its first value passed on is 1.
        /// </summary>
        static int _totalDynamicHandCount = 1;
        static int _totalPartyCaptionHandCount = 1;

        DateTime _lastDynamicHandDateTime;
        /// <summary>
        /// Holds the time of the last forwarded message for each table, keyed by the table's window
        /// handle.
        /// </summary>
        readonly Dictionary<IntPtr, DateTime> _lastDynamicHandDateTimeOnTable = new Dictionary<IntPtr, DateTime>();

        async void OnMainWindowLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnMainWindowLoaded;
            // Stopping the clock first fixes the loading time before the background task reads
            // Elapsed.
            Loader.LoadingClock.Stop();

            await Task.Factory.StartNew(() =>
            {
                Telemetric.TrackEvent(TeleEvents.MainWindowLoaded, TeleMetrics.ApplicationLoadingTimeSec, Loader.LoadingClock.Elapsed.TotalSeconds);
                Telemetric.Main.Flush();
                Workflow.EventAggregator.GetEvent<ApplicationLoaded>().Publish(null);
            });

            // After 5000 ms the continuation enables message processing, and the log line is
            // written only after that.
            await Task.Delay(5000).ContinueWith(OnStartupDelayElapsed);

            LogSessions.Main.LogMessage("MAIN WINDOW LOADED");
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The window handle exists only from OnSourceInitialized on, so the hook cannot be
            // added in the constructor.
            var source = PresentationSource.FromVisual(this) as HwndSource;
            source.AddHook(WndProc);

        }

        IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // When the flag is off or the message is not WM_COPYDATA, handled is left unchanged
            // and IntPtr.Zero is returned, so WPF keeps its default handling.
            if (msg == WM_COPYDATA && _isMessageProcessingEnabled)
            {
                var copyData = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(COPYDATASTRUCT));

                // This tag reads UTF-16 with a character count of cbData / 2; for example, 20
                // bytes give 10 characters. It goes to the caption handler, not the parser.
                if (copyData.dwData == new IntPtr(0x42))
                {
                    var s = Marshal.PtrToStringUni(copyData.lpData, copyData.cbData / 2);
                    OnPartyCaptionMsgReceived(s);
                }
                else if (copyData.dwData == lastActiveProcWidth)
                {
                    var s = ReadCopyDataString(copyData, Encoding.Unicode);
                    OnMsgReceived(s, SideSoftware.ActiveProc);
                    // Only this branch and the 0x51 branch mark the message handled and return a
                    // nonzero value to the sender.
                    handled = true;
                    return lastResizeHotk5State;
                }
                else if (copyData.dwData == new IntPtr(0x51))
                {
                    var s = ReadCopyDataString(copyData, Encoding.Unicode);
                    OnMsgReceived(s, SideSoftware.DotaBR);
                    handled = true;
                    return new IntPtr(0x52);
                }
                else if (copyData.dwData == new IntPtr(0x888))
                {
                    var s = ReadCopyDataString(copyData, Encoding.Unicode);
                    OnMsgReceived(s, SideSoftware.IPoker3BigBlind);
                }
                else if (copyData.dwData == new IntPtr(0x8882))
                {
                    var s = ReadCopyDataString(copyData, Encoding.Unicode);
                    OnMsgReceived(s, SideSoftware.PartyPokerPhotoImporter);
                }
                else if (copyData.dwData == new IntPtr(0xF117))
                {
                    var s = ReadCopyDataString(copyData, Encoding.Unicode);
                    OnMsgReceived(s, SideSoftware.BsPhotoImporter);
                }
                else if (copyData.dwData == new IntPtr(0x66))
                {
                    // Tags 0x66, 0x112 and 0x113 decode as ASCII; the rest decode as Unicode.
                    var s = ReadCopyDataString(copyData, Encoding.ASCII);
                    OnMsgReceived(s, SideSoftware.Pt);
                }
                else if (copyData.dwData == new IntPtr(0x102))
                {
                    var s = ReadCopyDataString(copyData, Encoding.Unicode);
                    OnMsgReceived(s, SideSoftware.ActiveProc2);
                }
                else if (copyData.dwData == new IntPtr(0x112))
                {
                    var s = ReadCopyDataString(copyData, Encoding.ASCII);
                    OnMsgReceived(s, SideSoftware.Pt4);
                }
                else if (copyData.dwData == new IntPtr(0x113))
                {
                    var s = ReadCopyDataString(copyData, Encoding.ASCII);
                    OnMsgReceived(s, SideSoftware.Pt4Universal);
                }
            }
            return IntPtr.Zero;
        }

        private string ReadCopyDataString(COPYDATASTRUCT copyData, Encoding encoding)
        {
            // An empty or null payload yields an empty string, which is still passed to
            // OnMsgReceived.
            if (copyData.cbData <= 0 || copyData.lpData == IntPtr.Zero)
                return string.Empty;

            // For example, cbData 100 uses the first 100 bytes of the shared buffer, while 5000
            // allocates a new array. Only cbData bytes are decoded, so bytes left from earlier
            // messages are ignored.
            var buffer = copyData.cbData <= _intPtrReadByteBuffer.Length
                ? _intPtrReadByteBuffer
                : new byte[copyData.cbData];
            Marshal.Copy(copyData.lpData, buffer, 0, copyData.cbData);
            return encoding.GetString(buffer, 0, copyData.cbData);
        }

        public void OnMsgReceived(string msg, SideSoftware sideSoftware)
        {
            // Every early return below calls LeaveMethod itself, because those returns skip the
            // call at the end.
            LogSessions.Hud.EnterMethod(nameof(OnMsgReceived));
            try
            {
                var hand = DynamicMessageParser.Parse(msg, sideSoftware);

                if (hand == null)
                {
                    LogSessions.Hud.LogError($"Can't parse message {sideSoftware.ToAbbr()} = {msg}");
                    LogSessions.Hud.LeaveMethod(nameof(OnMsgReceived));
                    return;
                }

                // The count rises before the early-action check, so a message dropped there still
                // uses up a number.
                ++_totalDynamicHandCount;
                LogSessions.Hud.LogString(sideSoftware.ToAbbr(), $"#{_totalDynamicHandCount}, {hand}");

                _lastDynamicHandDateTime = DateTime.Now;

                // A false result drops the message. When it is true, earlyActions may be null.
                if (!EarlyActionsManager.OnMessageReceived(hand, out var earlyActions))
                {
                    LogSessions.Hud.LogMessage($"Action skipped because StartHand has not been received yet {hand}");
                    LogSessions.Hud.LeaveMethod(nameof(OnMsgReceived));
                    return;
                }

                if (earlyActions != null)
                    LogSessions.Hud.LogMessage($"Early actions detected for gamenumber={hand.GameNumber}\n{earlyActions.AggregateToStr(x => x.ToString(), "\n")}");

                var earlyActionSequence = new DynamicMessagesSequence(hand, earlyActions, sideSoftware)
                {
                    IndexOverall = _totalDynamicHandCount,
                    IndexOnTable = DynamicMessagesIndexManager.GetIndexOnTable(hand.TableHwnd),
                };

                // If two messages for the same table arrive less than 1 ms apart, the calling
                // thread blocks for 10 ms before forwarding. The delta uses the previous
                // timestamp, which is read before the entry is overwritten.
                if (_lastDynamicHandDateTimeOnTable.TryGetValue(earlyActionSequence.TableHwnd, out DateTime date))
                {
                    _lastDynamicHandDateTimeOnTable[earlyActionSequence.TableHwnd] = DateTime.Now;
                    var delta = DateTime.Now - date;
                    if (delta.TotalMilliseconds < 1)
                        Task.Delay(10).Wait();
                }
                else
                    _lastDynamicHandDateTimeOnTable.Add(earlyActionSequence.TableHwnd, DateTime.Now);

                _hudManager.OnDynamicMessagesReceived(earlyActionSequence);
            }
            catch (Exception ex)
            {
                // Any failure is logged with the message text and not rethrown, so WndProc keeps
                // running.
                LogSessions.Hud.LogException($"in {nameof(MainWindow)}.{nameof(OnMsgReceived)}\u0008{msg}", ex);
            }

            LogSessions.Hud.LeaveMethod(nameof(OnMsgReceived));
        }

        public void OnPartyCaptionMsgReceived(string msg)
        {
            LogSessions.Hud.EnterMethod(nameof(OnPartyCaptionMsgReceived));
            try
            {
                var hand = _dynamicHandHelper.OnReceived(msg);
                // A null result forwards nothing and leaves the counters unchanged.
                if (hand != null)
                {
                    ++_totalDynamicHandCount;

                    // The raw caption message is wrapped with no early actions and tagged
                    // DynamicHandHistory. Unlike in OnMsgReceived, IndexOnTable is not set.
                    var earlyActionSequence = new DynamicMessagesSequence(new DynamicHandHistoryMessageData
                    {
                        OriginalMessage = msg,
                        GameNumber = hand.GameNumber,
                        TableHwnd = hand.TableHwnd
                    }, null, SideSoftware.DynamicHandHistory)
                    {
                        IndexOverall = _totalDynamicHandCount
                    };

                    hand.DynamicMessage = earlyActionSequence;
                    // The post-increment passes the value before it is incremented.
                    _hudManager.OnPartyPokerDynamicHandReceived(hand, _totalPartyCaptionHandCount++);
                }
            }
            catch (Exception ex){
                // Failures here are logged once per unique text at Warning level.
                LogSessions.Hud.LogExceptionUnique($"in {nameof(MainWindow)}.{nameof(OnPartyCaptionMsgReceived)}\n{msg}", ex, null, Level.Warning);
            }

            LogSessions.Hud.LeaveMethod(nameof(OnPartyCaptionMsgReceived));
        }

        private void CloseWithConfirmation()
        {
            // Only Yes closes the window; No and Cancel leave it open.
            if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(ZenreVex.Properties.MainWindow.AreYouSureYouWantCloseApp, false) == MessageBoxResult.Yes)
                Close();
        }

        bool _isMessageProcessingEnabled = false;
        
        bool OnStartupDelayElapsed(Task task)
        {
            // The assignment's value, always true, becomes the continuation's result, which
            // OnMainWindowLoaded discards.
            return _isMessageProcessingEnabled = true;
        }
    }
}
