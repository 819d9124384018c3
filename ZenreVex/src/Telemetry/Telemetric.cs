/*
 * Sends usage telemetry through one shared Application Insights TelemetryClient. The static
 * constructor runs before Telemetric is first used. It fills in the session, user, version, device
 * and fingerprint context once, and subscribes to the application-closing and
 * manual-import-started events on the shared event aggregator. Callers send events through
 * TrackEvent, which takes alternating metric name/value arguments, or through TrackEventOnce,
 * which sends a given name at most once per process. TeleProperties and TeleEvents supply the
 * display strings used here as the context property key and the event names, and TeleMetrics holds
 * further name strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Common;
using Common.CompositeEvents;
using ZenreVex.Import;
using ZenreVex.Hud;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Telemetry
{
    public class Telemetric
    {
        /// <summary>
        /// The single client every method here writes to and returns, so calls such as
        /// SetContextProperty(...).Flush() can be chained.
        /// </summary>
        public static TelemetryClient Main;
        /// <summary>
        /// Names already sent by TrackEventOnce, held only in memory, so the set starts empty in
        /// each process.
        /// </summary>
        public static HashSet<string> TrackedOneTimeEvents;

        static Telemetric()
        {
            Main = new TelemetryClient()
            {
                InstrumentationKey = "YOUR_INSTRUMENTATION_KEY"
            };
            // A fresh GUID each time the static constructor runs, so every process run reports as
            // its own session.
            Main.Context.Session.Id = Guid.NewGuid().ToString();
            Main.Context.User.Id = new FingerPrintProvider().GetFingerPrint();
            TrackedOneTimeEvents = new HashSet<string>();
            // The fingerprint doubles as the account id, so user and account group the same way.
            Main.Context.User.AccountId = Main.Context.User.Id;
            Main.Context.Component.Version = VersionProvider.CurrentVersion;
            Main.Context.Device.Language = CultureInfo.InstalledUICulture.Name;
            Main.Context.Device.OperatingSystem = Environment.OSVersion.VersionString;
            // Joins the primary screen's width and height from SystemParameters into one string,
            // for example 1920 and 1080 give "1920x1080".
            Main.Context.Device.ScreenResolution = SystemParameters.PrimaryScreenWidth + "x" +
                                                   SystemParameters.PrimaryScreenHeight;
            // Context properties ride along on every item this client sends after this point.
            SetContextProperty(TeleProperties.FingerPrint, new FingerPrintProvider().GetFingerPrint());
            // On application closing, the closing event goes out with the HUD properties, and
            // Flush pushes any buffered telemetry before the process exits.
            global::Common.Workflow.EventAggregator.GetEvent<ApplicationClosing>().Subscribe(x =>
            {
                Main.TrackEvent(TeleEvents.ApplicationClosing, HudTelemetry.GetProperties());
                Main.Flush();
            });
            // Sent with no properties or metrics, and sent again on each manual import.
            global::Common.Workflow.EventAggregator.GetEvent<ManualImportStarted>().Subscribe(x => Main.TrackEvent(TeleEvents.ImportStarted));
        }

        /// <summary>
        /// Overwrites any earlier value under the same key. value must not be null, because
        /// ToString is called on it.
        /// </summary>
        public static TelemetryClient SetContextProperty(string property, object value)
        {
            Main.Context.Properties[property] = value.ToString();
            return Main;
        }

        /// <summary>
        /// Metrics come as alternating name/value arguments and no properties are sent. For
        /// example, TrackEvent(TeleEvents.HudShown, "Errors count", 3) sends the metric {"Errors
        /// count": 3.0}.
        /// </summary>
        public static TelemetryClient TrackEvent(string eventName, params object[] metrics)
        {
            Main.TrackEvent(eventName, null, MetricsToDict(metrics));
            return Main;
        }

        /// <summary>
        /// The name is recorded before sending, so later calls with the same name are dropped even
        /// if their properties or metrics differ. The check and the add are two separate steps on a
        /// plain HashSet.
        /// </summary>
        public static void TrackEventOnce(string eventName, Dictionary<string, string> properties = null,
            Dictionary<string, double> metrics = null)
        {
            if (TrackedOneTimeEvents.Contains(eventName))
                return;

            TrackedOneTimeEvents.Add(eventName);
            Main.TrackEvent(eventName, properties, metrics);
        }

        /// <summary>
        /// Returns null for null or empty input, so the event is sent without metrics. Otherwise
        /// items at even positions must be strings and each must be followed by a value, so the
        /// argument count has to be even.
        /// </summary>
        private static Dictionary<string, double> MetricsToDict(object[] a)
        {
            if (a == null || a.Length == 0)
                return null;
            var dict = new Dictionary<string, double>();
            //key value pairs
            for (var i = 0; i < a.Length; i += 2)
            {
                // Invariant culture makes the string "1.5" parse as 1.5 whatever the user's locale
                // is. Dictionary.Add throws if the same name appears twice.
                dict.Add((string) a[i], Convert.ToDouble(a[i + 1], CultureInfo.InvariantCulture));
            }
            return dict;
        }
    }

    /// <summary>
    /// Display names used as context property keys, such as the fingerprint key set by Telemetric's
    /// static constructor.
    /// </summary>
    public class TeleProperties
    {
        public static string FingerPrint;
        public static string SerialKey;
        public static string PosgressPasswordType;
        public static string HasActiveTrial;
        public static string HasExpiredTrial;
        public static string HasSerialKey;
        public static string HasActiveSubscription;
        public static string HasExpiredSubsctiption;
        public static string NLMaxBB;
        public static string LimMaxBB;
        public static string TrnyMaxBuyIn;
        public static string SideTrackerAIDatabase;
        public static string SideTrackerDatabase;
        public static string IsImporting;
        public static string PgVersion;

        static TeleProperties()
        {
            FingerPrint = "Finger print";
            SerialKey = "Serial key";
            PosgressPasswordType = "Postgress password";
            HasActiveTrial = "Has active trial";
            HasExpiredTrial = "Has expired trial";
            HasSerialKey = "Has Serial Key";
            HasActiveSubscription = "Has active subscription";
            HasExpiredSubsctiption = "Has expired subscription";
            NLMaxBB = "NL max bb";
            LimMaxBB = "LIM max bb";
            TrnyMaxBuyIn = "Tourney max buy-in";
            SideTrackerAIDatabase = "Side tracker ai database";
            SideTrackerDatabase = "Side tracker database";
            IsImporting = "Is importing";
            PgVersion = "PostgreSQL version";
        }
    }

    /// <summary>
    /// Display names for metrics; the unit in each name, such as sec, mb or ms, shows how the value
    /// is scaled.
    /// </summary>
    public class TeleMetrics
    {
        public static string ApplicationLoadingTimeSec;
        public static string PlayersInDatabaseCount;
        public static string FirstActivePlayerHandsCount;
        public static string SecondActivePlayerHandsCount;
        public static string ThirdActivePlayerHandsCount;
        public static string ReplayerCustomProfilesCount;
        public static string HandsInDatabaseTotal;
        public static string TrialDaysLeft;
        public static string DaysSubscriptionLeft;
        public static string DaysWhenSubscriptionExpired;
        public static string MaxTablesCount;
        public static string MostOftenTablesCount;
        public static string MainRoom;
        public static string HandsPerSecond;
        public static string TotalHands;
        public static string ErrorsCount;
        public static string AvailableMemoryMb;
        public static string UsedMemoryMb;
        public static string ConvertionFromOldTime;

        static TeleMetrics()
        {
            ApplicationLoadingTimeSec = "App loading (sec)";
            PlayersInDatabaseCount = "Player in db count";
            FirstActivePlayerHandsCount = "First active player hands count";
            SecondActivePlayerHandsCount = "Second active player hands count";
            ThirdActivePlayerHandsCount = "Third active player hands count";
            ReplayerCustomProfilesCount = "Replayer custom profiles count";
            HandsInDatabaseTotal = "Hands in db total";
            TrialDaysLeft = "Trial days left";
            DaysSubscriptionLeft = "Days subscription left";
            DaysWhenSubscriptionExpired = "Days subscription expired";
            MaxTablesCount = "Max tables count";
            MostOftenTablesCount = "Most often tables count";
            MainRoom = "Main room";
            HandsPerSecond = "Hands per second";
            TotalHands = "Total hands";
            ErrorsCount = "Errors count";
            AvailableMemoryMb = "Available memory (mb)";
            UsedMemoryMb = "Used memory (mb)";
            ConvertionFromOldTime = "Convertion from old (ms)";
        }
    }

    /// <summary>
    /// Display names used as event names, for example ApplicationClosing and ImportStarted in
    /// Telemetric's subscriptions.
    /// </summary>
    public class TeleEvents
    {
        public static string ApplicationStarted;
        public static string MainWindowLoaded;
        public static string ConnectionToDbFailedOnStartUp;
        public static string StartupDbDialogFailed;
        public static string LoadingShutdownTimerElapsed;
        public static string ApplicationClosing;
        public static string HudShown;
        public static string EditorOpened;
        public static string FilterEditorOpened;
        public static string CustomFilterTested;
        public static string CustomFilterShownInEditorPreview;
        public static string ImportFromSideDatabaseStarted;
        public static string ImportStarted;
        public static string LightImportCompleted;
        public static string LightImportStopped;
        public static string BuildStatsCompleted;
        public static string BuildStatsStopped;
        public static string MemoryLimitReahed;
        public static string RunNotFromAdmin;

        static TeleEvents()
        {
            ApplicationStarted = "Application started";
            MainWindowLoaded = "Main window loaded";
            ConnectionToDbFailedOnStartUp = "Connection to db failed on startup";
            StartupDbDialogFailed = "Database dialog failed on startup";
            LoadingShutdownTimerElapsed = "Loading shut down timer elapsed";
            ApplicationClosing = "Application closing";
            HudShown = "Hud shown";
            EditorOpened = "Editor opened";
            FilterEditorOpened = "Filter editor opened";
            CustomFilterTested = "Custom filter tested";
            CustomFilterShownInEditorPreview = "Custom filter shown in editors preview";
            ImportFromSideDatabaseStarted = "Import from side database started";
            ImportStarted = "Import started";
            LightImportCompleted = "Light import completed";
            LightImportStopped = "Light import stopped";
            BuildStatsCompleted = "Build stats completed";
            BuildStatsStopped = "Build stats stopped";
            MemoryLimitReahed = "Memory limit reached";
            RunNotFromAdmin = "Run not from admin";
        }
    }

    public class SessionMetrics
    {
    }
}
