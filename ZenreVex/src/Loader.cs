/*
 * Brings the application up in a fixed order: logging, an administrator check, database
 * provisioning and update, module initialization, a server connection, a version check, and
 * finally a trial or license lookup. Progress and connection state are reported through the
 * observer at each stage. Results are stored in static providers (ConnectionProvider,
 * VersionProvider, LicenseProvider) and in telemetry context properties rather than returned.
 * ComponentLoad is a lighter synchronous path that only prepares the database connection and
 * initializes the modules.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using ClientServerCommon;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.Providers;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Properties;
using ZenreVex.Telemetry;

namespace ZenreVex
{
	public class Loader
	{
		/// <summary>
		/// Started at the beginning of LoadAsync and never stopped here, so it measures time
		/// elapsed since loading began.
		/// </summary>
		public static Stopwatch LoadingClock;

		public static async Task<bool> LoadAsync(ILoadStatusObserver observer)
		{
			LoadingClock = Stopwatch.StartNew();
			LogSessions.Enable();
			LogSessions.OnStart();

			// A non-admin run is reported to telemetry before shutdown is requested.
			if (!WindowsRolesHelper.IsAdministrator())
			{
				MessageBox.Show("Please, start application from Administrator. (Right click on calsalia's icon -> Run as Administrator)");
				Telemetric.Main.TrackEvent(TeleEvents.RunNotFromAdmin);
				ApplicationHelper.ShutDown();
			}

			UpdateFirstRunner.Run(new Update3_1_17());
			observer.OnStatusChanged("Connecting to database...");
			LogSessions.Config.LogString(nameof(ConfigDbServer), JsonHelper.Serialize(ConfigDbServer.I));

			await DatabaseLoader.LoadAsync(observer);

			// Only the bundled server is provisioned: a database that exists but is not built is
			// dropped, and then created again if missing.
			if (!ConfigDbServer.I.IsUsingCustomServer)
			{
				// Both checks run on a worker task so the blocking database calls stay off the
				// caller's thread.
				if (await Task<bool>.Factory.StartNew(() => PgDatabaseHelper.DatabaseExists(ConfigDbServer.I.DatabaseName, ConfigDbServer.I.ServerConnection) &&
				                                            !DatabaseService.IsBuilt(ConfigDbServer.I.ServerConnection, ConfigDbServer.I.DatabaseName)))
				{
					PgDatabaseHelper.DropDatabase(ConfigDbServer.I.ServerConnection, ConfigDbServer.I.DatabaseName);
				}

				await DatabaseLoader.CreateDatabaseIfNotExists(ConfigDbServer.I.DatabaseName, ConfigDbServer.I.ServerConnection, observer);
			}

			// Set after provisioning and before the database update and module initialization.
			ConnectionProvider.IConnectionProvider = ConfigDbServer.I;
			await Task.Factory.StartNew(() => DatabaseService.UpdateDatabase());

			string version = PgDatabaseHelper.GetVersion();
			LogSessions.Database.LogString("PostgreSQL version", version);
			Telemetric.SetContextProperty(TeleProperties.PgVersion, version);
			observer.OnStatusChanged("Loading application...");

			// Module initialization runs on a worker thread, and OverrideMetadata runs afterwards
			// on the caller's thread.
			await Task.Factory.StartNew(() => new ZenreVexModule().Initialize());

			ZenreVexModule.OverrideMetadata();
			// The observer shows a disconnected state before the first server contact and is told
			// of reconnection once the key request completes.
			observer.OnConnectionLost();

			EncryptedMessageSender sender = Workflow.Get<EncryptedMessageSender>();
			Workflow.RegisterInstance(sender);

			// The key request is awaited before any other request made through this sender.
			await sender.RequestKeyUntilConnectedAsync(observer);
			observer.OnReconnected();

			LogSessions.Main.LogMessage("Connected to server");
			VersionInfo versionInfo = await sender.RequestUntilConnectedAsync(new VersionInfoRequest { CurrentClientVersion = VersionProvider.CurrentVersion }, observer);
			// An update is downloaded only when the server marks it required and the versions
			// differ; in both cases loading continues and the version info is stored.
			if (versionInfo.IsRequired && versionInfo.CurrentVersion != VersionProvider.CurrentVersion)
			{
				observer.OnStatusChanged(MainWindow.DownloadingRequiredUpdate);
				await UpdateHelper.DownloadAndUpdate(new DownloadProgressObserver());
			}

			VersionProvider.VersionInfo = versionInfo;
			ExternalUrlProvider.ReadLinksFromVersionInfo(versionInfo);

			// A missing serial key selects the trial branch; a present one selects the license
			// branch. Each branch stores sender.Decryptor because the trial and subscription info
			// are read through it.
			Guid? serialKey = SerialKeyProvider.SerialKey;

			if (serialKey == null)
			{
				Telemetric.SetContextProperty(TeleProperties.HasSerialKey, false);

				TrialInfoAnswer trialInfoAnswer = await sender.RequestUntilConnectedAsync(new TrialInfoRequest(), observer);

				LicenseProvider.TrialInfoAnswer = trialInfoAnswer;
				LicenseProvider.Decryptor = sender.Decryptor;

				// HasActiveTrial and HasExpiredTrial are always set to opposite values.
				Telemetric.SetContextProperty(TeleProperties.HasActiveTrial, LicenseProvider.TrialInfoAnswer.TrialInfo(LicenseProvider.Decryptor).IsActive);
				Telemetric.SetContextProperty(TeleProperties.HasExpiredTrial, !LicenseProvider.TrialInfoAnswer.TrialInfo(LicenseProvider.Decryptor).IsActive);
				Telemetric.Main.TrackMetric(TeleMetrics.TrialDaysLeft, LicenseProvider.TrialInfoAnswer.TrialInfo(LicenseProvider.Decryptor).DaysLeft);
			}
			else
			{
				Telemetric.SetContextProperty(TeleProperties.HasSerialKey, true);

				LicenseInfoAnswer licenseInfoAnswer = await sender.RequestUntilConnectedAsync(new LicenseInfoRequest(), observer);

				LicenseProvider.LicenseInfoAnswer = licenseInfoAnswer;
				LicenseProvider.Decryptor = sender.Decryptor;

				// The metric is positive in both branches: end minus now when active, now minus
				// end when expired, e.g. a subscription that ended 3 days ago records 3.
				if (LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).IsActive)
				{
					Telemetric.SetContextProperty(TeleProperties.HasActiveSubscription, true);
					Telemetric.Main.TrackMetric(TeleMetrics.DaysSubscriptionLeft, (LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).DateEnds - DateTime.Now).TotalDays);
				}
				else
				{
					Telemetric.SetContextProperty(TeleProperties.HasExpiredSubsctiption, true);
					Telemetric.Main.TrackMetric(TeleMetrics.DaysSubscriptionLeft, (DateTime.Now - LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).DateEnds).TotalDays);
				}

				// These removals run only when a serial key is present.
				ModelModule.RemoveHighlyLockedMultiEntities<HudProfile>();
				ModelModule.RemoveHighlyLockedMultiEntities<PopupProfile>();

				Telemetric.SetContextProperty(TeleProperties.NLMaxBB, LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).NlCashMaxBb);
				Telemetric.SetContextProperty(TeleProperties.LimMaxBB, LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).LimCashMaxBb);
				Telemetric.SetContextProperty(TeleProperties.TrnyMaxBuyIn, LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).MaxBuyIn);
			}

			// Every path that reaches the end returns true.
			return true;
		}

		/// <summary>
		/// Synchronous start-up path with no admin check, server connection or license lookup. It
		/// starts the bundled server only if it is in use and not already running.
		/// </summary>
		public static void ComponentLoad()
		{
			LogSessions.Enable();
			LogSessions.OnStart();
			new Common.CommonModule().Initialize();

			// The data directory is used to detect a running server; a custom server is never
			// started here.
			if (!ConfigDbServer.I.IsUsingCustomServer && !PgBundledServerHelper.IsServerActive(ConfigDbServer.I.DataDirectory, LogSessions.Database))
			{
				PgBundledServerHelper.StartServer(ConfigDbServer.I.DataDirectory, ConfigDbServer.I.BundledServerConnection.Port);
			}

			ConnectionProvider.IConnectionProvider = ConfigDbServer.I;

			// Proto metadata is loaded explicitly before ZenreVexModule is initialized, a call
			// LoadAsync does not make.
			ModelModule.LoadProtoMetadata();
			new ZenreVexModule().Initialize();
			ZenreVexModule.OverrideMetadata();
		}
	}
}
