using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Threading;
using Common;
using Gurock.SmartInspect;
using ZenreVex;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Telemetry;
using ConvertFrom2_0Lib;
using System.Threading;

namespace CalsaLia
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Startup entry: set culture first, then either run the normal load path (framework 4.6
		/// present) or show a blocking install prompt and exit.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnStartup(StartupEventArgs e)
		{
			InitializeApplication(e);

			if (DotNetVersionHelper.Is46RCOrHigher())
			{
				// On a 32-bit OS the app can only start when the bundled database binaries folder
				// exists; otherwise the user is told to get the 32-bit installer.
				if (!Environment.Is64BitOperatingSystem && !System.IO.Directory.Exists(PgBundledServerHelper.PgsqlBinDirectory))
				{
					MessageBox.Show("32bit OS is not supported by this instanse. Please, download 32bit installer of CalsaLia");
					ApplicationHelper.ShutDown();
					return;
				}

				// Waits up to 5000 ms for another instance before refusing to start; return keeps
				// handlers and windows from being set up for a process that is exiting.
				if (ApplicationInstanceHelper.IsAnotherInstanceExisted(5000))
				{
					MessageBox.Show("Another process of \"CalsaLia.exe\" running.");
					Application.Current.Shutdown();
					return;
				}

				Dispatcher.UnhandledException += OnDispatcherUnhandledException;
				UnhandledExceptionMonitor.UnhandledException += t => OnThreadUnhandledException(t);
				TaskScheduler.UnobservedTaskException += (obj, args) => OnThreadUnhandledException(args.Exception);

				Workflow.RegisterInstance(Application.Current.Dispatcher);
				Workflow.RegisterInstance(new GCNotifier(new GCLogger(), 50));
				// Closing the splash screen must not end the process, so shutdown happens only
				// through explicit calls.
				Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

				OnApplicationWasLoaded();
			}
			else
			{
				Hyperlink hl = new Hyperlink(new Run(".Net Framework 4.6"))
				{
					NavigateUri = new Uri(@"http://www.google.com/?gws_rd=cr,ssl&ei=CJxOVuD1IYKLuwSsm4CACw#q=.net+framework+4.6")
				};

				hl.RequestNavigate += (sender, e1) =>
				{
					Process.Start(e1.Uri.ToString());
					ApplicationHelper.ShutDown();
				};

				Window window = new Window();
				window.Content = new TextBlock { FontSize = 18, Margin = new Thickness(20) }
				.WithInlines(
					new Run("Please, install "),
					hl);
				window.SizeToContent = SizeToContent.WidthAndHeight;
				window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				window.ShowDialog();

				Application.Current?.Shutdown();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeApplication(StartupEventArgs e)
		{
			base.OnStartup(e);

			LanguageHelper.OnPreviewApplicatonLoading();
			if (ConfigLanguage.I.CustomLanguage != null)
			{
				string lang = null;
				lang = ConfigLanguage.I.CustomLanguage.Value == Languages.Rus ? "ru" : "en-US";
				Thread.CurrentThread.CurrentCulture = new CultureInfo(lang);
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
				// Overriding the Language metadata default makes WPF bindings and formatting use
				// the chosen culture; this only affects elements created afterwards, so it must
				// run before any window exists.
				FrameworkElement.LanguageProperty.OverrideMetadata(
					typeof(FrameworkElement),
					new FrameworkPropertyMetadata(
						XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private async void OnApplicationWasLoaded()
		{
			Telemetric.TrackEvent(TeleEvents.ApplicationStarted);

			SplashScreenViewModel splashVm = new SplashScreenViewModel();
			SplashScreen splashScreen = new SplashScreen { DataContext = splashVm };
			splashScreen.Show();

			var sw = Stopwatch.StartNew();
			bool converted = false;

			ModelModule.LoadProtoMetadata();
			// The "converting" status appears only if conversion is still running after 500 ms, so
			// fast conversions never flash the message; the dispatcher call is needed because the
			// continuation runs off the UI thread.
			Task.Delay(500).ContinueWith(t =>
			{
				if (!converted)
				{
					Action action = delegate
					{
						splashVm.OnStatusChanged("Converting calsalia 2.0 config...");
					};
					DispatcherHelper.Invoke(action, DispatcherPriority.Normal);
				}
			});
			// Conversion runs on a worker thread so the splash screen keeps rendering; it must
			// finish before Loader reads data.
			await Task.Factory.StartNew(() => new MainConverter().Convert());
			converted = true;
			sw.Stop();
			Telemetric.Main.TrackMetric(TeleMetrics.ConvertionFromOldTime, sw.ElapsedMilliseconds);

			bool isOk = await Loader.LoadAsync(splashVm);

			if (isOk)
			{
				splashScreen.Close();
				MainWindow win = new MainWindow { DataContext = new MainWindowViewModel() };
				win.Show();
			}
			else
			{
				ApplicationHelper.ShutDown();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThreadUnhandledException(Exception ex)
		{
			// During shutdown, late exceptions are only logged, so no dialog is shown and shutdown
			// is not started a second time.
			if (ApplicationHelper.IsShuttingDown)
			{
				((Session)LogSessions.Main).LogException("Unhanlded exception while shutting down in a background thread", ex);
				return;
			}

			LogSessions.Main.LogException("Unhandled exception in background thread", ex, Level.Fatal);
			Telemetric.Main.TrackException(ex, new Dictionary<string, string> { { "Is Fatal", "true" } });
			// Flush before the dialog so the fatal report is sent even if the process ends while
			// the dialog is open.
			Telemetric.Main.Flush();

			// Waits for the dialog to close before shutting down, so the user sees the error
			// first.
			DispatcherHelper.InvokeIfNotSTA(() => new CriticalErrorDialogWindow
			{
				DataContext = new CriticalErrorDialogViewModel(ex),
				Topmost = true
			}.ShowDialog())?.Wait();
			ApplicationHelper.ShutDown();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDispatcherUnhandledException(object _, DispatcherUnhandledExceptionEventArgs args)
		{
			Exception ex = args.Exception;
			if (ApplicationHelper.IsShuttingDown)
			{
				((Session)LogSessions.Main).LogException("Unhanlded exception while shutting down in the main thread", ex);
				// Marked handled so WPF does not end the process before the dialog is shown and
				// shutdown runs.
				args.Handled = true;
				return;
			}

			LogSessions.Main.LogException("Unhandled exception in main thread", ex, Level.Fatal);
			Telemetric.Main.TrackException(ex, new Dictionary<string, string> { { "Is Fatal", "true" } });
			Telemetric.Main.Flush();
			args.Handled = true;

			new CriticalErrorDialogWindow
			{
				DataContext = new CriticalErrorDialogViewModel(ex),
				Topmost = true
			}.ShowDialog();

			ApplicationHelper.ShutDown();
		}

		public App()
		{
		}
	}
}
