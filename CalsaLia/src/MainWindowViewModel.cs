using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common;
using MaterialDalronexDesign;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataView;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.PopupHudEditor;
using ZenreVex.RangeResearch;
using ZenreVex.Replayer;
using MainWindowTexts = ZenreVex.Properties.MainWindow;

namespace CalsaLia
{
    /// <summary>
    /// The main window: the import, and the commands that open every other job in its window.
    /// Hand lists open from the reports and the players' popups, notes from the popups and the
    /// settings.
    /// </summary>
    public class MainWindowViewModel : ObservableObject
    {
        public ImportViewModel Import { get; } = new ImportViewModel();

        public ICommand OpenReportsCommand => new RelayCommand(() => new ReportsWindow().Show());

        public ICommand OpenPlayersListCommand => new RelayCommand(() => new MaterialWindow
        {
            Title = MainWindowTexts.MenuPlayersList,
            Width = 700,
            Height = 600,
            Content = new PlayersListView { DataContext = new PlayersListViewModel() }
        }.Show());

        public ICommand OpenFilterEditorCommand => new RelayCommand(() => Workflow.Get<IMultiEntityEditorService<Filter>>().ShowEditor(Workflow.Get<Factory<Filter>>().CreateObject()));

        public ICommand OpenHudEditorCommand => new RelayCommand(() =>
            Workflow.Get<IMultiEntityEditorService<HudProfile>>().ShowEditor(Workflow.Get<Repository<HudProfile>>().ListObjects.FirstOrDefault()));

        public ICommand OpenPopupEditorCommand => new RelayCommand(() =>
            Workflow.Get<IMultiEntityEditorService<PopupProfile>>().ShowEditor(Workflow.Get<Repository<PopupProfile>>().ListObjects.FirstOrDefault()));

        /// <summary>
        /// Opens the first saved range report, or a new one when none is saved.
        /// </summary>
        public ICommand OpenRangeResearchCommand => new RelayCommand(() =>
        {
            var report = Workflow.Get<Repository<RangeReport>>().ListObjects.FirstOrDefault()
                         ?? Workflow.Get<Factory<RangeReport>>().CreateObject(new RangeReport { Name = MainWindowTexts.MenuRangeResearch });
            new RangeReportWindow(new RangeReportViewModel(report)).Show();
        });

        public ICommand OpenSettingsCommand => new RelayCommand(() => new ConfigWindow().Show());

        /// <summary>
        /// Replays the heroes' last hands, the newest first; with none imported there is nothing to
        /// replay.
        /// </summary>
        public ICommand OpenReplayerCommand => new RelayCommand(() =>
        {
            List<Hand> hands = ConfigHeronames.I.Heronames
                .SelectMany(x => Workflow.Get<ILastHandsProvider>().GetLastHands(x.Value.ToNicknameRoom(x.Key), 100))
                .ToList();
            if (hands.Count > 0)
                Workflow.Get<ReplayerService>().ShowHands(hands, 0);
        });
    }
}
