/*
 * Starts the application's modules in a fixed order and sets WPF-wide defaults. Initialize logs
 * available memory and registers a memory logger first. It then brings up the common, model,
 * database, editor and replayer modules, registers the marked-hands provider, and starts the
 * import, data view and license modules. The HUD controller is registered before the HUD module,
 * then user pack ids are checked and range research starts last. OverrideMetadata sets the tooltip
 * duration and the default font.
 */
namespace ZenreVex
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Common;
    using global::Common;
    using Database;
    using DataView;
    using HudBase;
    using Hud;
    using Import;
    using Microsoft.Practices.Prism.Events;
    using Model;
    using PopupHudEditor;
    using RangeResearch;
    using Replayer;
    using Telemetry;

    public class ZenreVexModule
    {
        public void Initialize(IEventAggregator eventAggregator = null)
        {
            // Trace.Close flushes and closes the trace listeners before any module starts.
            Trace.Close();
            Telemetric.Main.TrackMetric(TeleMetrics.AvailableMemoryMb, new MemoryProvider().GetAvailableMemoryMb(), null);
            Workflow.RegisterInstance<MemoryLogger>(new MemoryLogger().Start());

            new global::Common.CommonModule().Initialize(eventAggregator);
            new Common.CommonModule().Initialize();
            new ModelModule().Initialize();
            new DatabaseModule().Initialize();
            new EditorModule().Initialize();

            new ReplayerModule().Initialize();

            LogSessions.Main.LogString("PacksProvider.UsedPacksIds", PacksProvider.UsedPacksIds?.AggregateToStr(", "));

            Workflow.RegisterInstance<IMarkedHandsProvider>(new MarkedHandsProvider().Load());

            new ImportModule().Initialize();
            new DataViewModule().Initialize();
            new LicenseModule().Initialize();

            // The controller is registered before HudModule initializes, so it is already in the
            // registry during that module's setup.
            Workflow.RegisterInstance(new HudBaseController());
            new HudModule().Initialize();

            PacksProvider.CheckUserPacksIds();

            new RangeResearchModule().Init();
        }

        public static void OverrideMetadata()
        {
            // int.MaxValue milliseconds keeps a tooltip open for as long as the pointer stays on
            // it.
            ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(int.MaxValue));

            FontFamily font = new FontFamily(new Uri("pack://application:,,,/materialgglDesign;component/"), "./Resources/Roboto/#Roboto");

            // OverrideMetadata throws if called twice for the same type, so this method must run
            // only once per process.
            TextElement.FontFamilyProperty.OverrideMetadata(typeof(TextElement), new FrameworkPropertyMetadata(font));
            TextBlock.FontFamilyProperty.OverrideMetadata(typeof(TextBlock), new FrameworkPropertyMetadata(font));
        }
    }
}
