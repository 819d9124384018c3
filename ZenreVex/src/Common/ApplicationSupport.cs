/*
 * Runs the application's shutdown sequence and holds small UI, network and logging helpers.
 * ShutDown sets a static flag so that it runs only once, closes every window through
 * DispatcherHelper.InvokeIfNotSTA and may show a ShutDownWindow if the PsdCache changed after auto
 * import. It then calls ShutDownExecute, which publishes ApplicationClosing, stops the bundled
 * database server and ends the WPF application. NetworkHelper sends any failed request into that
 * same shutdown.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Poker;
using System.Windows.Threading;
using Common;
using Common.CompositeEvents;
using ZenreVex.Database;

namespace ZenreVex.Common
{
    public class ApplicationHelper
    {
        /// <summary>
        /// ShutDown sets this and nothing here resets it, so any later ShutDown call only logs a
        /// warning and returns.
        /// </summary>
        public static bool IsShuttingDown = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShutDown()
        {
            LogSessions.Main.EnterMethod("ApplicationHelper.ShutDown");

            if (IsShuttingDown)
            {
                LogSessions.Main.LogWarning("Trying to shutdown when IsShuttingDown == true");
                LogSessions.Main.LeaveMethod("ApplicationHelper.ShutDown");
                return;
            }

            IsShuttingDown = true;
            LogSessions.Main.LogMessage("Shutting down. IsMainThread = " + DispatcherHelper.IsMainThread());

            DispatcherHelper.InvokeIfNotSTA(() =>
            {
                CloseAllWindows();
                if (Workflow.Get<PsdCache>()?.HasChangedAfterAutoImport() ?? false)
                    new ShutDownWindow().Show();
            });

            // Called from the main thread, the rest runs as a background task, so stopping the
            // server does not hold the UI thread. Called from another thread, it runs inline.
            if (DispatcherHelper.IsMainThread())
                Task.Factory.StartNew(ShutDownExecute);
            else
                ShutDownExecute();

            LogSessions.Main.LeaveMethod("ApplicationHelper.ShutDown");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShutDownExecute()
        {
            LogSessions.Main.EnterMethod("ApplicationHelper.ShutDownExecute");

            // Subscribers hear that the application is closing before the database server is
            // stopped. A custom server is not the program's to stop.
            Workflow.EventAggregator?.GetEvent<ApplicationClosing>().Publish(null);
            // The server is stopped only when it is the bundled one and it is active in the
            // configured data directory.
            if (!ConfigDbServer.I.IsUsingCustomServer && PgBundledServerHelper.IsServerActive(ConfigDbServer.I.DataDirectory, LogSessions.Database))
            {
                LogSessions.Database.LogMessage("Stopping bundled server");
                PgBundledServerHelper.StopServer(ConfigDbServer.I.DataDirectory, LogSessions.Database);
                LogSessions.Database.LogMessage("BundledServerStopped");
            }
            // Application.Current.Shutdown runs last, after subscribers have been told and the
            // server has stopped. The GC notifier is disposed just before it.
            DispatcherHelper.InvokeIfNotSTA(() =>
            {
                Workflow.Get<GCNotifier>()?.Dispose();
                Application.Current.Shutdown();
            });
            LogSessions.Main.LeaveMethod("ApplicationHelper.ShutDownExecute");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseAllWindows()
        {
            // Counting down from the last index keeps i valid while closed windows drop out of
            // Application.Current.Windows. Each close is attempted even if an earlier one throws.
            for (int i = Application.Current.Windows.Count - 1; i >= 0; i--)
            {
                try
                {
                    Application.Current.Windows[i]?.Close();
                }
                catch (Exception e)
                {
                }
            }
        }
    }

    public class NetworkHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<TAnswer> RequestOrShutdown<TAnswer>(ClientServerCommon.IRequestClientPacket<TAnswer> packet, ClientServerCommon.EncryptedMessageSender messageSender)
        {
            try
            {
                return await messageSender.RequestAsync(packet);
            }
            catch (Exception e)
            {
                // Wait blocks until the message box and the shutdown call have been dispatched.
                // After that the original exception is rethrown, so the caller still sees the
                // failure.
                DispatcherHelper.InvokeIfNotSTA(() =>
                {
                    MessageBox.Show("No connection to server");
                    ApplicationHelper.ShutDown();
                }).Wait();
                throw;
            }
        }
    }

    public class PopupHeightHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetPopupMaxHeight(double workingAreaHeight)
        {
            // Only working areas taller than 1080 are cut to three quarters: 1440 gives 1080,
            // while 1080 or less is returned unchanged.
            if (workingAreaHeight > 1080)
                return workingAreaHeight * 0.75;
            else
                return workingAreaHeight;
        }
    }

    public class GCLogger : IGCNotifierObserver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFullGCApproach()
        {
            LogSessions.Main.LogMessage("GC.Approach");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFullGCCompleted()
        {
            // These counts are cumulative for the process and are read when the full collection
            // completes.
            LogSessions.Main.LogMessage($"GC.Completed: gen1 = {GC.CollectionCount(1)}, gen2 = {GC.CollectionCount(2)}, gen3 = {GC.CollectionCount(3)}");
        }
    }
}
