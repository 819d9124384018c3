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
using ZenreVex.Windows;
using Microsoft.Practices.Prism.Regions;

namespace ZenreVex.Common
{
    public static class CurrencyExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double DollarTo(this int amount, Currencies currency)
        {
            // Converts a dollar amount into the target currency by dividing by its rate to
            // dollars. Play money is worth 0. Chips and Points are not accepted as a target and
            // throw.
            switch (currency)
            {
                case Currencies.Dollar:
                    return amount;
                case Currencies.Euro:
                    return amount/ConfigCurrencies.I.EuroToUsdRatio;
                case Currencies.Pound:
                    return amount/ConfigCurrencies.I.PountToUsdRatio;
                case Currencies.PlayMoney:
                    return 0;
                // The unset enum value is treated as dollars and passes through unchanged.
                case default(Currencies):
                    return amount;
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double DollarTo(this double amount, Currencies currency)
        {
            switch (currency)
            {
                case Currencies.Dollar:
                    return amount;
                case Currencies.Euro:
                    return amount/ConfigCurrencies.I.EuroToUsdRatio;
                case Currencies.Pound:
                    return amount/ConfigCurrencies.I.PountToUsdRatio;
                case Currencies.PlayMoney:
                    return 0;
                case default(Currencies):
                    return amount;
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Currencies ToCurrency(this AmountUnits units)
        {
            // Only the three real currencies map back; chip units and any other unit throw.
            switch (units)
            {
                case AmountUnits.EUR:
                    return Currencies.Euro;
                case AmountUnits.GBP:
                    return Currencies.Pound;
                case AmountUnits.USD:
                    return Currencies.Dollar;
                default:
                    throw new ArgumentOutOfRangeException(nameof(units));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AmountUnits ToAmountUnits(this Currencies currency)
        {
            // Play money maps to chip units. Chips, Points and the unset value throw.
            switch (currency)
            {
                case Currencies.Dollar:
                    return AmountUnits.USD;
                case Currencies.Euro:
                    return AmountUnits.EUR;
                case Currencies.Pound:
                    return AmountUnits.GBP;
                case Currencies.PlayMoney:
                    return AmountUnits.Chip;
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ToDollar(this double value, Currencies currency)
        {
            // Chips, Points and play money have no dollar value and give 0, so converting them to
            // any currency gives 0.
            switch (currency)
            {
                case Currencies.Dollar:
                    return value;
                case Currencies.Euro:
                    return value*ConfigCurrencies.I.EuroToUsdRatio;
                case Currencies.Pound:
                    return value*ConfigCurrencies.I.PountToUsdRatio;
                case Currencies.PlayMoney:
                    return 0;
                case Currencies.Chips:
                    return 0;
                case Currencies.Points:
                    return 0;
                case default(Currencies):
                    return value;
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float ToDollar(this float value, Currencies currency)
        {
            // The result is narrowed back to float, so precision beyond float range is lost.
            return (float) ToDollar((double) value, currency);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double InMainCurrency(this int value, Currencies from)
        {
            // The target is whatever main currency the configuration holds at call time.
            return ConvertCurrencies(value, from, ConfigCurrencies.I.MainCurrency);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ConvertCurrencies(this int value, Currencies from, Currencies to)
        {
            return ConvertCurrencies((double) value, from, to);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float ConvertCurrencies(this float value, Currencies from, Currencies to)
        {
            return (float) ConvertCurrencies((double) value, from, to);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ConvertCurrencies(this double value, Currencies from, Currencies to)
        {
            // The same currency returns the value untouched and skips a round trip through two
            // rates. Otherwise the value goes through dollars. For example, 10 EUR to GBP with
            // EuroToUsdRatio 1.1 and PountToUsdRatio 1.25 gives 10*1.1 = 11 dollars, then 11/1.25
            // = 8.8.
            if (from == to)
                return value;
            return ToDollar(value, from).DollarTo(to);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Currencies ReadCurrency(this string str)
        {
            // Only the three exact symbols are recognised. Any other text, including null, throws.
            if (str == "$")
                return Currencies.Dollar;
            if (str == "€")
                return Currencies.Euro;
            if (str == "£")
                return Currencies.Pound;
            throw new InvalidOperationException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToAbbreviation(this Currencies currency)
        {
            switch (currency)
            {
                case Currencies.Dollar:
                    return "$";
                case Currencies.Euro:
                    return "€";
                case Currencies.Pound:
                    return "£";
                case Currencies.Points:
                    return "Points";
                case Currencies.PlayMoney:
                    return "Play Money";
                // The unset value and Chips have no symbol and give null, so callers must handle a
                // missing label.
                case default(Currencies):
                case Currencies.Chips:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency));
            }
        }
    }

    public class ApplicationHelper
    {
        public static bool IsShuttingDown = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShutDown()
        {
            LogSessions.Main.EnterMethod("ApplicationHelper.ShutDown");

            // Set before any work, so a second call made while shutdown is under way only logs a
            // warning and returns.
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
                // Windows are closed before ShutDownWindow is created, so the new window is not
                // closed by this loop.
                CloseAllWindows();
                // A missing cache counts as unchanged, so no window is shown.
                if (Workflow.Get<PsdCache>()?.HasChangedAfterAutoImport() ?? false)
                    new ShutDownWindow().Show();
            });

            // On the UI thread the rest of the shutdown runs on a pool task, so the UI thread is
            // not held while the bundled server stops. Off the UI thread it runs inline.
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
            // stopped.
            Workflow.EventAggregator?.GetEvent<ApplicationClosing>().Publish(null);
            if (PgBundledServerHelper.IsServerActive(ConfigDbServer.I.DataDirectory, LogSessions.Database))
            {
                LogSessions.Database.LogMessage("Stopping bundled server");
                PgBundledServerHelper.StopServer(ConfigDbServer.I.DataDirectory, LogSessions.Database);
                LogSessions.Database.LogMessage("BundledServerStopped");
            }
            DispatcherHelper.InvokeIfNotSTA(() =>
            {
                // The notifier is disposed and the application shut down only after the server has
                // been stopped.
                Workflow.Get<GCNotifier>()?.Dispose();
                Application.Current.Shutdown();
            });
            LogSessions.Main.LeaveMethod("ApplicationHelper.ShutDownExecute");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseAllWindows()
        {
            // Walks backwards because closing a window removes it from the collection. A failing
            // window is skipped so the rest still close.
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
                // Wait blocks until the message has been dismissed and shutdown has started. The
                // original exception is then rethrown so the caller does not continue without an
                // answer.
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
            // Screens taller than 1080 are capped at three quarters of their height. For example,
            // 1440 gives 1080, while 1080 itself gives the full 1080.
            if (workingAreaHeight > 1080)
                return workingAreaHeight * 0.75;
            else
                return workingAreaHeight;
        }
    }

    public class GCHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CollectAndLog()
        {
            LogSessions.Main.LogMessage("GC.ApproachManual");
            // A forced collection of all generations; the counts logged afterwards are cumulative
            // since process start.
            GC.Collect();
            LogSessions.Main.LogMessage($"GC.CompletedManual: gen1 = {GC.CollectionCount(1)}, gen2 = {GC.CollectionCount(2)}, gen3 = {GC.CollectionCount(3)}");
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
            LogSessions.Main.LogMessage($"GC.Completed: gen1 = {GC.CollectionCount(1)}, gen2 = {GC.CollectionCount(2)}, gen3 = {GC.CollectionCount(3)}");
        }
    }
}
