/*
 * Holds the editable filters of one range report (stat ranges, a boolean expression, reg and fish
 * flags, color marker, game type, room and popup profile), copies them from and back to the model,
 * and saves the model when the flags, marker, game type, room, stat ranges or expression change.
 * Build and rebuild first check that built hands exist and the expression verifies. They then save
 * the model, run the report builder with a progress observer and a cancellation token, and store
 * the result through the range research database service. Opening a stored report loads its data
 * on a background task and shows it in a topmost popup near the mouse. Command availability
 * depends on HasReportResult, IsOpeningReport and BuildProgress.IsWorking, which is why command
 * requery is forced around a build.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// Passes itself as the IReportLoadingObserver when report data is read in GetReportData; its
    /// OnPlayerDataLoaded callback does nothing.
    /// </summary>
    public class RangeReportViewModel : MultiEntityViewModel<RangeReport>, IReportLoadingObserver
    {
        /// <summary>
        /// Resolved once in the constructor and used for header lookups; building, opening and
        /// deleting resolve the service again through Workflow.
        /// </summary>
        private readonly IRangeResearchDbService rangeResearchDbService;

        /// <summary>
        /// These option lists raise no property change in their setters, so a bound view only sees
        /// a replaced list when it reads the property again.
        /// </summary>
        private List<ColorMarker> availableColorMarkers;
        private List<GameTypeOption> availableGameTypes;
        private List<PopupProfile> availableProfiles;
        private List<Rooms> availableRooms;
        
        private bool isNameInEditMode;

        private BaseStatsRangeViewModel baseStatsRange;
        private StatisticalExpressionViewModel expression;
        private bool isFish;
        private bool isReg;

        private ColorMarker colorMarker;
        private GameTypeOption gameType;
         
        private ProgressViewModel buildProgress;
        private bool hasReportResult;
        private string buildProgressResult;

        private PopupProfile popupProfile;
        private Rooms room;

        private bool isOpeningReport;
        private double loadReportProgressPercents;

        private RangeReportResultViewModel result;

        private bool isReportTabSelected;

        /// <summary>
        /// Replaced at the start of every build and null until the first one; Stop can only run
        /// while BuildProgress reports work, and that only happens after a build has created this
        /// source.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// The service is set before the model, because SetModel reads the saved header through
        /// it; the filters save the report on change only once the model is set.
        /// </summary>
        public RangeReportViewModel(RangeReport model)
            : base(model, false)
        {
            rangeResearchDbService = Workflow.Get<IRangeResearchDbService>();
            AvailableGameTypes = ConfigGameTypes.I.GameTypes;
            AvailableRooms = RoomsHelper.AllRooms.Where(x => x != Rooms.Unrecognized).ToList();
            InitPopupProfiles();
            // SetModel runs before the color markers are listed, so ColorMarker already holds the
            // saved marker or null; InitAvailableColorMarkers then keeps that marker or falls back
            // to the placeholder entry.
            SetModel(model);
            InitAvailableColorMarkers();
            // The result is taken to exist exactly when the service has a stored header for this
            // report id.
            HasReportResult = rangeResearchDbService.GetReportHeader(model.Id) != null;

            // Handlers are attached only after all the initial property sets, so loading the model
            // does not save it back.
            PropertyChanged += PropertyChangedHandler;
            // These handlers attach to the child view models created in SetModel; a later SetModel
            // call replaces them with new objects that have no handler attached.
            BaseStatsRange.Changed += BaseStatsRangeOnChange;
            Expression.PropertyChanged += ExpressionChangedHandler;
        }

        public override void SetModel(RangeReport model)
        {
            base.SetModel(model);
            // New child view models are built from the model's stored range and expression, and
            // the expression is required to evaluate to a boolean.
            BaseStatsRange = new BaseStatsRangeViewModel(model.BaseStatsRange, true, null);

            Expression = new StatisticalExpressionViewModel(model.Expression, true, null) { ShouldBeBoolean = true };
            IsReg = model.IsReg;
            IsFish = model.IsFish;
            // Guid.Empty means no marker, giving null, and a saved id missing from the config also
            // gives null.
            ColorMarker = model.ColorMarkerId != Guid.Empty ? ConfigColorMarkers.I.ColorMarkers.FirstOrDefault(x => x.Id == model.ColorMarkerId) : null;
            // Id 0 means no game type; that case and an unknown id both fall back to the first
            // configured game type, which is still null when the config list is empty.
            GameType = model.GameTypeOptionId != 0 ? ConfigGameTypes.I.GetGameType(model.GameTypeOptionId) : null;
            if (GameType == null)
            {
                GameType = ConfigGameTypes.I.GameTypes.FirstOrDefault();
            }

            PopupProfile = model.PopupProfileId.GetEntity<PopupProfile>();
            // A null room in the model is shown as Rooms.ANY; GetModel maps ANY back to null.
            Room = model.Room ?? Rooms.ANY;

            // For a stored header with 120 players loaded and 5000 processed, the summary reads
            // "120/5000" followed by the localized players-found text.
            RangeReportResultHeader reportHeader = this.rangeResearchDbService.GetReportHeader(model.Id);
            if (reportHeader != null)
            {
                BuildProgressResult = string.Format(
                    "{0}/{1} {2}",
                    reportHeader.PlayersLoaded,
                    reportHeader.PlayersProcessed,
                    Properties.RangeResearch.PlayersFound);
            }
        }

        public override RangeReport GetModel(RangeReport model)
        {
            base.GetModel(model);
            // The placeholder marker has a null Color, so selecting it stores Guid.Empty, and
            // SetModel turns that back into null.
            model.ColorMarkerId = ColorMarker != null && ColorMarker.Color != null ? ColorMarker.Id : Guid.Empty;
            model.BaseStatsRange = BaseStatsRange.GetModel();
            model.Expression = Expression.GetModel();
            model.IsReg = IsReg;
            model.IsFish = IsFish;
            // GameType is dereferenced without a check, so this needs a game type to be selected;
            // SetModel only leaves it null when no game types are configured.
            model.GameTypeOptionId = GameType.Id;

            model.Room = Room != Rooms.ANY ? (Rooms?)Room : null;

            // No selected profile is stored as id 0.
            model.PopupProfileId = PopupProfile?.Id ?? 0;

            return model;
        }

        public List<ColorMarker> AvailableColorMarkers
        {
            get { return availableColorMarkers; }
            set { availableColorMarkers = value; }
        }

        public List<GameTypeOption> AvailableGameTypes
        {
            get { return availableGameTypes; }
            set { availableGameTypes = value; }
        }

        public List<PopupProfile> AvailableProfiles
        {
            get { return availableProfiles; }
            set { availableProfiles = value; }
        }

        public List<Rooms> AvailableRooms
        {
            get { return availableRooms; }
            set { availableRooms = value; }
        }

        public bool IsNameInEditMode
        {
            get { return isNameInEditMode; }
            set
            {
                isNameInEditMode = value;
                RaisePropertyChanged("IsNameInEditMode");
            }
        }

        public BaseStatsRangeViewModel BaseStatsRange
        {
            get { return baseStatsRange; }
            set
            {
                baseStatsRange = value;
                RaisePropertyChanged("BaseStatsRange");
            }
        }

        public StatisticalExpressionViewModel Expression
        {
            get { return expression; }
            set
            {
                expression = value;
                RaisePropertyChanged("Expression");
            }
        }

        public bool IsFish
        {
            get { return isFish; }
            set
            {
                isFish = value;
                RaisePropertyChanged("IsFish");
            }
        }

        public bool IsReg
        {
            get { return isReg; }
            set
            {
                isReg = value;
                RaisePropertyChanged("IsReg");
            }
        }

        public ColorMarker ColorMarker
        {
            get { return colorMarker; }
            set
            {
                colorMarker = value;
                RaisePropertyChanged("ColorMarker");
            }
        }

        public GameTypeOption GameType
        {
            get { return gameType; }
            set
            {
                gameType = value;
                RaisePropertyChanged("GameType");
            }     
        }

        public ProgressViewModel BuildProgress
        {
            get { return buildProgress; }
            set
            {
                buildProgress = value;
                RaisePropertyChanged("BuildProgress");
            }
        }

        public bool HasReportResult
        {
            get { return hasReportResult; }
            set
            {
                hasReportResult = value;
                RaisePropertyChanged("HasReportResult");
            }
        }

        public string BuildProgressResult
        {
            get { return buildProgressResult; }
            set
            {
                buildProgressResult = value;
                RaisePropertyChanged("BuildProgressResult");
            }
        }

        public PopupProfile PopupProfile
        {
            get { return popupProfile; }
            set
            {
                popupProfile = value;
                RaisePropertyChanged("PopupProfile");
            }
        }

        public Rooms Room
        {
            get { return room; }
            set
            {
                room = value;
                RaisePropertyChanged("Room");
            }
        }

        public bool IsOpeningReport
        {
            get { return isOpeningReport; }
            set
            {
                isOpeningReport = value;
                RaisePropertyChanged("IsOpeningReport");
            }
        }
        
        public double LoadReportProgressPercents
        {
            get { return loadReportProgressPercents; }
            set
            {
                loadReportProgressPercents = value;
                RaisePropertyChanged("LoadReportProgressPercents");
            }
        }

        public RangeReportResultViewModel Result
        {
            get { return result; }
            set
            {
                result = value;
                RaisePropertyChanged("Result");
            }
        }

        public bool IsReportTabSelected
        {
            get { return isReportTabSelected; }
            set
            {
                isReportTabSelected = value;
                RaisePropertyChanged("IsReportTabSelected");
            }
        }

        /// <summary>
        /// Each read creates a new RelayCommand, and whether it is enabled is decided by the
        /// predicate passed with it.
        /// </summary>
        public ICommand BuildReportCommand => new RelayCommand(BuildReportAsync, CanBuildReport);

        public ICommand RebuildReportCommand => new RelayCommand(RebuildReportAsync, CanRebuildReport);

        public ICommand StopCommand => new RelayCommand(StopBuildingReport, CanStopBuildingReport);

        /// <summary>
        /// Opening requires a stored result and stays disabled while a previous open is still
        /// loading.
        /// </summary>
        public ICommand OpenReportCommand => new RelayCommand(OpenReportAsync, () => HasReportResult && !IsOpeningReport);

        /// <summary>
        /// The finally block clears IsOpeningReport on every path, including both early returns
        /// after a dialog.
        /// </summary>
        private async void OpenReportAsync()
        {
            try
            {
                IsOpeningReport = true;

                // The data read runs off the UI thread, and a null result stops the open with a
                // message.
                RangeReportResultData reportResultData = await Task.Factory.StartNew(GetReportData);
                if (reportResultData == null)
                {
                    Workflow.Get<IMessageDialogService>().ShowOkDialog("Can't load report data");
                    return;
                }

                StatisticsViewData s = new StatisticsViewData
                {
                    GameTypeOption = this.GameType,
                    GameTypeStatData = reportResultData.Data
                };

                // An explicitly chosen profile wins; otherwise the profile for the selected game
                // type is used, and if neither exists the popup cannot be built.
                PopupProfile popupProfile = PopupProfile
                                           ?? Workflow.Get<IProfileForGametypeProvider>().GetPopupProfile(this.GameType.GameType);

                if (popupProfile == null)
                {
                    Workflow.Get<IMessageDialogService>().ShowOkDialog($"No popup for \"{this.GameType}\"");
                    return;
                }

                StatisticsViewContext c = new StatisticsViewContext
                {
                    IsRangeResearchReport = true,
                    PopupProfile = popupProfile
                };

                MainPopupLogical p = new MainPopupLogical(s, c, popupProfile);
                PopupWindowLogical holder = new PopupWindowLogical(p)
                {
                    PinOnMoved = false
                };

                // The root view is cast through object to Window, and the window is set up to run
                // GCHelper.CollectAndLog when it closes.
                Window popupWindow = ((Window)(object)holder.GetRootView()).ToForceGCOnClosed(GCHelper.CollectAndLog);

                holder.RootView = popupWindow;
                
                // The logical holder is linked to the window before positioning and popup
                // initialization, which receive both the window and the holder.
                ManualTreeHelper.SetLogicalView(popupWindow, holder);

                WindowPositionHelper.SetToOpenNearMouseToFitMonitor(popupWindow, -50, -75);
                PopupHelper.SetIsMainPopup(popupWindow, true);
                ManualPopupHelper.InitializePopup(popupWindow, holder, p, PopupPositionType.MousePosition);
                popupWindow.Topmost = true;
                popupWindow.Show();
            }
            finally
            {
                IsOpeningReport = false;
            }
        }

        private async void BuildReportAsync()
        {
            if (!EnsureReportCanBeBuilt())
            {
                return;
            }

            // The current filters are saved first, so the builder works on the same report that
            // the database holds.
            await BuildReportInternal(GetModel().SaveEntity());
        }

        private async void RebuildReportAsync()
        {
            if (!EnsureReportCanBeBuilt())
            {
                return;
            }

            // The stored result is deleted on a background task and awaited, so the new build
            // starts only after the deletion has finished.
            await Task.Factory.StartNew(DeleteReport);

            await BuildReportInternal(GetModel().SaveEntity());
        }

        /// <summary>
        /// Clearing HasReportResult and creating a BuildProgress disable Build, Rebuild and Open
        /// for the duration of the build; requery is invalidated so the buttons update right away.
        /// </summary>
        private async Task BuildReportInternal(RangeReport report)
        {
            BuildProgressResult = null;
            HasReportResult = false;

            // The total player count gives the observer the denominator for its progress.
            int playersCount = Workflow.Get<PlayersRepository>().PlayersCount;

            RangeReportBuildObserver observer = new RangeReportBuildObserver(playersCount);

            BuildProgress = new ProgressViewModel(observer);

            RangeReportBuilder rangeReportBuilder = new RangeReportBuilder(observer);

            CommandManager.InvalidateRequerySuggested();

            cancellationTokenSource = new CancellationTokenSource();

            RangeReportResultData reportResultData =
                await rangeReportBuilder.BuildReportAsync(report, cancellationTokenSource.Token);

            // The header records players found, players processed while finding, and players
            // loaded, which are the values SetModel later formats back into the summary.
            RangeReportResult ret = new RangeReportResult
            {
                Data = reportResultData,
                Header = new RangeReportResultHeader(report, reportResultData.PlayersFound, observer.PlayersProcessedWhileFinding, observer.LoadedPlayers) 
            };

            // Saving is bracketed by observer calls so that progress can show the saving phase
            // while the write runs on a background task.
            observer.OnSavingStarted();
            await Task.Factory.StartNew(() => Workflow.Get<IRangeResearchDbService>().SaveReport(ret));
            observer.OnSavingCompleted();

            HasReportResult = ret.Data != null;

            // A build that loaded 120 players out of 5000 processed in 1 h 2 min 3 s gives
            // "120/5000" plus the players-found text and ", 01:02:03"; the colons are escaped
            // because TimeSpan custom formats treat them as literals only when escaped.
            BuildProgressResult =
                $"{observer.LoadedPlayers}/{observer.PlayersProcessedWhileFinding} {Properties.RangeResearch.PlayersFound}, {observer.ElapsedTime.ToString("hh\\:mm\\:ss")}";

            // HasReportResult has changed, so command availability is evaluated again.
            CommandManager.InvalidateRequerySuggested();

            // The new result view model is selected so it comes to the front.
            Result = new RangeReportResultViewModel(ret);
            Result.IsSelected = true;
        }

        private bool IsGameTypeSelected()
        {
            return GameType != null;
        }

        private void InitAvailableColorMarkers()
        {
            AvailableColorMarkers = ConfigColorMarkers.I.ColorMarkers.ToList();
            // Index 0 is a marker with no color that stands for "no marker"; GetModel stores it as
            // Guid.Empty.
            AvailableColorMarkers.Insert(0, new ColorMarker { Color = null });
            // The current selection is kept if there is one; otherwise the placeholder is
            // selected.
            ColorMarker = ColorMarker ?? AvailableColorMarkers.First();
        }

        private void InitPopupProfiles()
        {
            // Each call reloads the whole profile list from the repository.
            AvailableProfiles = Workflow.Get<Repository<PopupProfile>>().ListObjects;
        }

        /// <summary>
        /// An empty or whitespace expression needs no verification. A non-empty one that has not
        /// been verified is verified once through its command, and the build is refused if it still
        /// fails.
        /// </summary>
        private bool EnsureReportCanBeBuilt()
        {
            if (!IsHandsInDbBuilt())
            {
                Workflow.Get<IMessageDialogService>().ShowOkDialog(Properties.RangeResearch.EmptyDatabaseMsg);
                return false;
            }

            if (!string.IsNullOrWhiteSpace(Expression.Value) && !Expression.IsVerified)
            {
                Expression.VerifyCommand.Execute(null);

                if (!Expression.IsVerified)
                {
                    Workflow.Get<IMessageDialogService>().ShowOkDialog(Properties.RangeResearch.VerifyExpressoinMsg);
                    return false;
                }
            }

            return true;
        }

        private bool IsHandsInDbBuilt()
        {
            // A build is refused until at least one hand has been built in the database.
            return DatabaseService.GetBuiltHandsCount() > 0;
        }

        public void OnPlayerDataLoaded()
        {
        }

        private void ColorMarkerConfigOnColorMarkerChanged(ConfigColorMarkers colorMarkerConfig)
        {
            InitAvailableColorMarkers();
        }

        private void GameTypesConfigOnConfigChanged(ConfigGameTypes obj)
        {
            // The list is replaced with the current config list, without a change notification.
            AvailableGameTypes = ConfigGameTypes.I.GameTypes;
        }

        private void OnPopupProfileChanged(PopupProfile obj)
        {
            InitPopupProfiles();
        }

        private void OnPopupProfileDeleted(PopupProfile obj)
        {
            InitPopupProfiles();
        }

        private void OnPopupProfileCreated(PopupProfile obj)
        {
            InitPopupProfiles();
        }

        private void PropertyChangedHandler(object s, PropertyChangedEventArgs e)
        {
            // Only these five properties trigger a save, so changing PopupProfile alone does not
            // save the report.
            if (e.PropertyName == "IsFish" ||
                e.PropertyName == "IsReg" ||
                e.PropertyName == "ColorMarker" ||
                e.PropertyName == "GameType" ||
                e.PropertyName == "Room")
            {
                GetModel().SaveEntity();
            }
        }

        private void BaseStatsRangeOnChange(BaseStatsRangeViewModel obj)
        {
            GetModel().SaveEntity();
        }

        private void ExpressionChangedHandler(object s, PropertyChangedEventArgs e)
        {
            GetModel().SaveEntity();
        }

        private bool CanBuildReport()
        {
            // Build and Rebuild exclude each other through HasReportResult: Build needs no stored
            // result and Rebuild needs one. Both need a game type and neither runs while a build
            // is working.
            return !HasReportResult
                   && IsGameTypeSelected()
                   && (BuildProgress == null || !BuildProgress.IsWorking);
        }

        private bool CanRebuildReport()
        {
            return HasReportResult
                   && IsGameTypeSelected()
                   && (BuildProgress == null || !BuildProgress.IsWorking);
        }

        private void StopBuildingReport()
        {
            // Cancels the token handed to the current BuildReportAsync call.
            this.cancellationTokenSource.Cancel();
        }

        private bool CanStopBuildingReport()
        {
            return BuildProgress?.IsWorking ?? false;
        }

        private RangeReportResultData GetReportData()
        {
            // Reads the stored data for the selected game type, so the popup shows data for
            // whatever GameType is current when Open is pressed. It runs on a background task
            // started by OpenReportAsync.
            return
                Workflow.Get<IRangeResearchDbService>()
                    .GetReportData(Model.Id, GameType.Id, this);
        }

        private void DeleteReport()
        {
            // Runs on a background task during a rebuild and removes the stored result for this
            // report id.
            Workflow.Get<IRangeResearchDbService>().DeleteReport(Model.Id);
        }
    }
}
