/*
 * Edits one DisplayOptions object for data binding. SetModel copies the model's values into
 * bindable flags and into child editors: range editors, two position dialogs, two filter lists, an
 * opportunity-filter picker and a rooms dialog. GetModel writes the edited state back onto a given
 * model and returns it. Most stack-size limits are stored in the model as a pair of ranges, one in
 * big blinds and one in M, but are edited here as one range plus two unit flags, so the pair is
 * folded on load and unfolded on save. GetModel reads child editors that only SetModel creates, so
 * SetModel must have run first; SetModel raises ModelUpdated once values are in place and only
 * then subscribes to the children, whose later changes surface through Changed. The "doesn't
 * matter" position flags and IsAllStreetsSelected are updated by their sibling flags' setters
 * rather than loaded.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.RoomsDialog;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using ZenreVex.Poker;
using Brushes = System.Windows.Media.Brushes;
using ObservableObject = Common.ObservableObject;
using Range = ZenreVex.Common.Range;
#endregion

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Bindable editor state for a DisplayOptions model, overriding the SetModel/GetModel pair of
    /// ViewModelBase.
    /// </summary>
    public class DisplayOptionsViewModel : ViewModelBase<DisplayOptions>
    {
        /// <summary>
        /// Raised once, right after the bulk assignments in SetModel. It starts with an empty
        /// handler, so it can be invoked without a null check.
        /// </summary>
        public event Action ModelUpdated = () => { };

        /// <summary>
        /// Raised when a subscribed child editor reports a property change or either filter list's
        /// items change. The subscriptions are made in SetModel after ModelUpdated, so the initial
        /// assignments there do not go through it. It starts with an empty handler, like
        /// ModelUpdated.
        /// </summary>
        public event Action Changed = () => { };

        private RangeViewModel _playersInHandRange;
        private RangeViewModel _bigBlindRange;
        private RangeViewModel _anteRange;
        private RangeViewModel _stacksizeRange;
        /// <summary>
        /// Unit flags for StacksizeRange. SetModel always sets them as opposites, and GetModel
        /// reads only the BB one to pick which model range receives the edited values.
        /// </summary>
        private bool _isStacksizeInM;
        private bool _isStacksizeInBB;
        private RangeViewModel _effStacksizeRange;
        private bool _isInitialEffStacksizeInM;
        private bool _isInitialEffStacksizeInBB;
        private RangeViewModel _herosStacksizeRange;
        private bool _isHerosStacksizeInBB;
        private bool _isHerosStacksizeInM;
        private RangeViewModel _effStackVsHeroRange;
        private RangeViewModel _effStackAmongNextPlayersRange;
        private bool _isEffStackAmongNextPlayersInBB;
        private bool _isEffStackAmongNextPlayersInM;
        private bool _isEffStackVsHeroInBB;
        private bool _isEffStackVsHeroInM;
        private RangeViewModel _handsRange;
        private bool _considerStacksizeInTheEndOfLastHand;
        private PositionsDialogViewModel _positionsDialog;
        private PositionsDialogViewModel _herosPositionsDialog;
        private ListViewModel<Filter, MultiEntityViewModel<Filter>> _includingFilters;
        private ListViewModel<Filter, MultiEntityViewModel<Filter>> _excludingFilters;
        private bool _isIncludingFiltersOR;
        private bool _isExcludingFiltersOR;
        private bool _isInPositionToHeroOnPostflop;
        private bool _isOutOfPositionToHeroOnPostflop;
        private bool _isPositionPostlopDoesntMatter;
        private bool _isActsOnPreflopBeforeHero;
        private bool _isActsOnPreflopAfterHero;
        private bool _isActsOnPreflopDoesntMatter;
        private bool _isReg;
        private bool _isFish;
        private bool _isZoom;
        private bool _isNotPacific;
        private RangeViewModel _chipsumRange;
        private bool _showOnPreflop;
        private bool _showOnFlop;
        private bool _showOnTurn;
        private bool _showOnRiver;
        /// <summary>
        /// Set to true at the start of SetModel and back to false just before ModelUpdated, so
        /// PropertyChanged handlers that run during the property assignments see it as true. It is
        /// already false when the opportunity and rooms dialogs are built.
        /// </summary>
        public bool IsSettingModel;
        private RangeViewModel _playersLeftInHandRange;
        private bool _hideIfPlayerFolded;
        private RangeViewModel _effStackOnFirstActionRange;
        private bool _isEffStackOnFirstActionInBB;
        private bool _isEffStackOnFirstActionInM;
        private RangeViewModel _effStackOnFirstActionAmongVpipedRange;
        private bool _isEffStackOnFirstActionAmongVpipedInBB;
        private bool _isEffStackOnFirstActionAmongVpipedInM;
        private bool _isPlayerDidOpenRaise;
        private bool _isPlayerDid3bet;
        private bool _isPlayerDidCall3bet;
        private bool _isPlayerDidCallOpenRaise;
        private bool _isHuOnFlop;
        /// <summary>
        /// Derived from the four ShowOn flags by CheckAllStreetsSelected; it is true only when all
        /// four are true.
        /// </summary>
        private bool _isAllStreetsSelected;
        private bool _isIgnored;
        private RangeViewModel _opportunitiesRange;
        private SelectableMultiEntityViewModel<Filter> _opportunitiesFilterDialog;
        /// <summary>
        /// Lazy cache behind AllRoomsList, static and therefore shared by every instance. It stays
        /// null until the property is first read.
        /// </summary>
        public static List<Rooms> _allRoomsList;
        private RoomsDialogViewModel _roomsDialog;
        private Color _backgroundSubColor;

        public DisplayOptionsViewModel(DisplayOptions model) : base(model)
        {
        }

        /// <summary>
        /// A tint laid over the item's background, e.g. on the cells a postflop diagram dragged
        /// over the table would take; the default colour shows none.
        /// </summary>
        public Color BackgroundSubColor
        {
            get => _backgroundSubColor;
            set
            {
                _backgroundSubColor = value;
                RaisePropertyChanged(nameof(BackgroundSubColor));
            }
        }

        /// <summary>
        /// Builds the list from RoomsHelper.AllRooms on first access and returns that same list
        /// object afterwards. SetModel passes it to the rooms dialog when the model has no
        /// including list and no exclusions.
        /// </summary>
        public static List<Rooms> AllRoomsList => _allRoomsList ?? (_allRoomsList = RoomsHelper.AllRooms.ToList());

        /// <summary>
        /// Replaces every child editor with a fresh one built from model, copies the flag values,
        /// then raises ModelUpdated and attaches the change handlers. Handlers come last, so
        /// assigning loaded values, including the players-left clamp, does not raise Changed. For
        /// each BB/M stack pair the M range wins unless it is the full zero-to-infinity range. With
        /// InitialStacksizeInMRange 5–15 the editor shows 5–15 and IsStacksizeInM is true. With M
        /// unlimited the BB range is shown and the BB flag is set, even when BB is unlimited too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(DisplayOptions model)
        {
            IsSettingModel = true;

            // Unlike the other range editors, this one gets DisplayOptions.Default's players range
            // rather than zero-to-infinity as its second argument, and has IsRightInfinityPossible
            // turned off.
            PlayersInHandRange = new RangeViewModel(model.InitialPlayersRange, DisplayOptions.Default.InitialPlayersRange, null, null) { IsRightInfinityPossible = false };

            BigBlindRange = new RangeViewModel(model.BBRange, Range.ZeroToInfInstance, null, null);
            AnteRange = new RangeViewModel(model.Ante, Range.ZeroToInfInstance, null, null);

            // If a model carries limits in both units, only the M range is loaded here. The next
            // GetModel then writes the BB range back as unlimited.
            if (model.InitialStacksizeInMRange.Equals(Range.ZeroToInf))
            {
                StacksizeRange = new RangeViewModel(model.InitialStacksizeInBBRange, Range.ZeroToInfInstance, null, null);
                IsStacksizeInBB = true;
                IsStacksizeInM = false;
            }
            else
            {
                StacksizeRange = new RangeViewModel(model.InitialStacksizeInMRange, Range.ZeroToInfInstance, null, null);
                IsStacksizeInM = true;
                IsStacksizeInBB = false;
            }

            if (model.EffInitialStacksizeInMRange.Equals(Range.ZeroToInf))
            {
                EffStacksizeRange = new RangeViewModel(model.EffInitialStacksizeInBBRange, Range.ZeroToInfInstance, null, null);
                IsInitialEffStacksizeInBB = true;
                IsInitialEffStacksizeInM = false;
            }
            else
            {
                EffStacksizeRange = new RangeViewModel(model.EffInitialStacksizeInMRange, Range.ZeroToInfInstance, null, null);
                IsInitialEffStacksizeInM = true;
                IsInitialEffStacksizeInBB = false;
            }

            if (model.EffInitialStackVsHeroInM.Equals(Range.ZeroToInf))
            {
                EffStackVsHeroRange = new RangeViewModel(model.EffInitialStackVsHeroInBB, Range.ZeroToInfInstance, null, null);
                IsEffStackVsHeroInBB = true;
                IsEffStackVsHeroInM = false;
            }
            else
            {
                EffStackVsHeroRange = new RangeViewModel(model.EffInitialStackVsHeroInM, Range.ZeroToInfInstance, null, null);
                IsEffStackVsHeroInM = true;
                IsEffStackVsHeroInBB = false;
            }

            if (model.HerosInitialStacksizeInMRange.Equals(Range.ZeroToInf))
            {
                HerosStacksizeRange = new RangeViewModel(model.HerosInitialStacksizeInBBRange, Range.ZeroToInfInstance, null, null);
                IsHerosStacksizeInBB = true;
                IsHerosStacksizeInM = false;
            }
            else
            {
                HerosStacksizeRange = new RangeViewModel(model.HerosInitialStacksizeInMRange, Range.ZeroToInfInstance, null, null);
                IsHerosStacksizeInM = true;
                IsHerosStacksizeInBB = false;
            }

            if (model.EffInitialStackAmongNextPlayersInM.Equals(Range.ZeroToInf))
            {
                EffStackAmongNextPlayersRange = new RangeViewModel(model.EffInitialStackAmongNextPlayersInBB, Range.ZeroToInfInstance, null, null);
                IsEffStackAmongNextPlayersInBB = true;
                IsEffStackAmongNextPlayersInM = false;
            }
            else
            {
                EffStackAmongNextPlayersRange = new RangeViewModel(model.EffInitialStackAmongNextPlayersInM, Range.ZeroToInfInstance, null, null);
                IsEffStackAmongNextPlayersInM = true;
                IsEffStackAmongNextPlayersInBB = false;
            }

            // These two limits are stored in the model as one range plus a BB flag, so no
            // M-over-BB choice is needed. The M flag is just the negation of the stored BB flag.
            EffStackOnFirstActionRange = new RangeViewModel(model.EffStackOnFirstActionRange, Range.ZeroToInf, null, null);
            IsEffStackOnFirstActionInBB = model.IsEffStackOnFirstActionInBB;
            IsEffStackOnFirstActionInM = !IsEffStackOnFirstActionInBB;

            EffStackOnFirstActionAmongVpipedRange = new RangeViewModel(model.EffStackOnFirstActionAmongVpipedRange, Range.ZeroToInf, null, null);
            IsEffStackOnFirstActionAmongVpipedInBB = model.IsEffStackOnFirstActionAmongVpipedInBB;
            IsEffStackOnFirstActionAmongVpipedInM = !model.IsEffStackOnFirstActionAmongVpipedInBB;

            HandsRange = new RangeViewModel(model.HandsRange, Range.ZeroToInfInstance, null, null);

            IsZoom = model.IsZoom;

            IsNotPacific = model.IsNotPacific;

            ChipsumRange = new RangeViewModel(model.Chipsum, Range.ZeroToInfInstance, null, null);

            // Each position dialog is built from the model's position value and read back through
            // the dialog's GetModel.
            PlayersPositions = new PositionsDialogViewModel(model.Position);
            HerosPositions = new PositionsDialogViewModel(model.HerosPosition);

            IsReg = model.IsReg;
            IsFish = model.IsFish;

            ShowOnPreflop = model.ShowOnPreflop;
            ShowOnFlop = model.ShowOnFlop;
            ShowOnTurn = model.ShowOnTurn;
            ShowOnRiver = model.ShowOnRiver;
            
            // The preflop "after hero" flag maps to the model's in-position-preflop field, and
            // "before hero" maps to out-of-position-preflop. Their setters run
            // ReplaceActsOnPreflop, so IsActsOnPreflopDoesntMatter is recomputed here rather than
            // loaded.
            IsActsOnPreflopAfterHero = model.IsInPositionToHeroPreflop;
            IsActsOnPreflopBeforeHero = model.IsOutOfPositionToHeroPreflop;

            // Same for postflop: these setters recompute IsPositionPostlopDoesntMatter, which
            // GetModel does not write.
            IsInPositionToHeroOnPostflop = model.IsInPositionToHero;
            IsOutOfPositionToHeroOnPostflop = model.IsOutOfPositionToHero;

            // The players-left editor follows the players-in-hand pattern, then its bounds are
            // pulled into 2–10. A stored range of 1–12 is shown as 2–10, and GetModel writes the
            // clamped values back.
            PlayersLeftInHandRange = new RangeViewModel(model.PlayersLeftRange, DisplayOptions.Default.PlayersLeftRange, null, null) { IsRightInfinityPossible = false };
            if (PlayersLeftInHandRange.Left < 2)
                PlayersLeftInHandRange.Left = 2;

                if (PlayersLeftInHandRange.Right > 10)
                PlayersLeftInHandRange.Right = 10;

            HideIfPlayerFolded = model.HideWhenPlayerFolded;

            // Filter lists are built from the entities behind the stored filter ids; GetModel
            // turns them back into id lists.
            IncludingFilters = new FiltersListViewModel(model.FiltersToHit.GetEntities().ToList());
            ExcludingFilters = new FiltersListViewModel(model.ExcludingFilters.GetEntities().ToList());

            IsExcludingFiltersOr = model.IsExcludingFiltersOR;
            IsIncludingFiltersOr = model.IsIncludingFiltersOR;

            IsPlayerDid3bet = model.IsPlayerDid3bet;
            IsPlayerDidCall3bet = model.IsPlayerDidCall3bet;
            IsPlayerDidCallOpenRaise = model.IsPlayerDidCallOpenRaise;
            IsPlayerDidOpenRaise = model.IsPlayerDidOpenRaise;

            IsHuOnFlop = model.IsHuOnFlop;

            // ModelUpdated fires here, while OpportunitiesRange, OpportunitiesFilterDialog and
            // RoomsDialog still hold the previous instances, or null on a first load.
            IsSettingModel = false;
            ModelUpdated();

            // Only the children subscribed in this block, plus the two opportunity editors below,
            // forward their property changes to Changed. The rooms dialog is not subscribed.
            PlayersInHandRange.PropertyChanged += ModelPropertyChanged;

            BigBlindRange.PropertyChanged += ModelPropertyChanged;
            AnteRange.PropertyChanged += ModelPropertyChanged;

            ChipsumRange.PropertyChanged += ModelPropertyChanged;
            PlayersPositions.PropertyChanged += ModelPropertyChanged;
            HerosPositions.PropertyChanged += ModelPropertyChanged;

            HandsRange.PropertyChanged += ModelPropertyChanged;

            PlayersLeftInHandRange.PropertyChanged += ModelPropertyChanged;
            StacksizeRange.PropertyChanged += ModelPropertyChanged;

            HerosStacksizeRange.PropertyChanged += ModelPropertyChanged;

            EffStackVsHeroRange.PropertyChanged += ModelPropertyChanged;
            EffStacksizeRange.PropertyChanged += ModelPropertyChanged;
            EffStackOnFirstActionAmongVpipedRange.PropertyChanged += ModelPropertyChanged;
            EffStackOnFirstActionRange.PropertyChanged += ModelPropertyChanged;
            EffStackAmongNextPlayersRange.PropertyChanged += ModelPropertyChanged;

            // Changes to list membership in either filter list raise Changed. The handlers are
            // attached to the Items collections, not to the list view models themselves.
            IncludingFilters.Items.CollectionChanged += FilterList_CollectionChanged;
            ExcludingFilters.Items.CollectionChanged += ExcludingFilters_CollectionChanged;

            // IsIgnored is loaded after ModelUpdated, outside the span in which IsSettingModel is
            // true.
            IsIgnored = model.IsIgnored;

            OpportunitiesRange = new RangeViewModel(model.Opportunities, Range.ZeroToInf, null, null);
            OpportunitiesRange.PropertyChanged += ModelPropertyChanged;

            // The stored opportunity filter is passed in only when its id is nonzero, marked as
            // set manually, and valid for a Filter; otherwise null is passed. GetEntityOrThrow is
            // reached only after IsValidEntityId has returned true.
            OpportunitiesFilterDialog = new SelectableMultiEntityViewModel<Filter>(model.OpportuniesFilterId != 0 && model.IsOpportunityFilterIdSetManually && model.OpportuniesFilterId.IsValidEntityId<Filter>()
                                                                                        ? model.OpportuniesFilterId.GetEntityOrThrow<Filter>()
                                                                                        : null, true, null);
            OpportunitiesFilterDialog.PropertyChanged += ModelPropertyChanged;

            // With a nonempty exclusion list, the selection is the included rooms (or every room
            // when none are listed) minus the excluded ones. Otherwise it is the included rooms,
            // or AllRoomsList when none are listed. Example: no including list and excluding {A,
            // B} selects every room except A and B.
            if (model.ExcludingRooms != null && model.ExcludingRooms.Count != 0)
                RoomsDialog = new RoomsDialogViewModel((model.IncludingRooms ?? RoomsHelper.AllRooms).Except(model.ExcludingRooms).ToList(), true, null);
            else
                RoomsDialog = new RoomsDialogViewModel(model.IncludingRooms ?? AllRoomsList, true, null);
        }

        /// <summary>
        /// Writes the edited state onto the given model and returns that same instance. Model
        /// fields this method does not assign keep their values. Room lists are rewritten only when
        /// the rooms dialog reports a changed selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DisplayOptions GetModel(DisplayOptions model)
        {
            model.IsReg = IsReg;

            model.IsHuOnFlop = IsHuOnFlop;

            model.IsNotPacific = IsNotPacific;

            model.IsPlayerDid3bet = IsPlayerDid3bet;
            model.IsPlayerDidCall3bet = IsPlayerDidCall3bet;
            model.IsPlayerDidCallOpenRaise = IsPlayerDidCallOpenRaise;
            model.IsPlayerDidOpenRaise = IsPlayerDidOpenRaise;

            // The manual flag is derived from the id rather than kept separately. A picker
            // returning 0 clears it, so SetModel will not preselect a filter on the next load.
            model.OpportuniesFilterId = OpportunitiesFilterDialog.GetId();
            model.IsOpportunityFilterIdSetManually = model.OpportuniesFilterId != 0;

            model.InitialPlayersRange = PlayersInHandRange.GetModel();
            model.BBRange = BigBlindRange.GetModel();
            model.Ante = AnteRange.GetModel();

            // Both units are reset to unlimited first, so at most one of the pair is limited
            // afterwards. A 10–20 range with IsStacksizeInBB false lands in
            // InitialStacksizeInMRange, and the BB range stays unlimited. An unlimited editor
            // leaves both unlimited whatever the unit flags say, so the unit choice is not kept,
            // and SetModel shows BB on reload.
            model.InitialStacksizeInBBRange = Range.ZeroToInf;
            model.InitialStacksizeInMRange = Range.ZeroToInf;
            if (!StacksizeRange.GetModel().Equals(Range.ZeroToInf))
            {
                if (IsStacksizeInBB)
                    model.InitialStacksizeInBBRange = StacksizeRange.GetModel();

                else
                    model.InitialStacksizeInMRange = StacksizeRange.GetModel();
            }

            model.Chipsum = ChipsumRange.GetModel();

            // The same reset-then-route scheme follows for hero's stack, the effective stack
            // versus hero, the initial effective stack, and the effective stack among next
            // players.
            model.HerosInitialStacksizeInBBRange = Range.ZeroToInf;
            model.HerosInitialStacksizeInMRange = Range.ZeroToInf;
            if (!HerosStacksizeRange.GetModel().Equals(Range.ZeroToInf))
            {
                if (IsHerosStacksizeInBB)
                    model.HerosInitialStacksizeInBBRange = HerosStacksizeRange.GetModel();

                else
                    model.HerosInitialStacksizeInMRange = HerosStacksizeRange.GetModel();
            }

            model.EffInitialStackVsHeroInBB = Range.ZeroToInf;
            model.EffInitialStackVsHeroInM = Range.ZeroToInf;
            if (!EffStackVsHeroRange.GetModel().Equals(Range.ZeroToInf))
            {
                if (IsEffStackVsHeroInBB)
                    model.EffInitialStackVsHeroInBB = EffStackVsHeroRange.GetModel();

                else
                    model.EffInitialStackVsHeroInM = EffStackVsHeroRange.GetModel();
            }

            model.EffInitialStacksizeInBBRange = Range.ZeroToInf;
            model.EffInitialStacksizeInMRange = Range.ZeroToInf;
            if (!EffStacksizeRange.GetModel().Equals(Range.ZeroToInf))
            {
                if (IsInitialEffStacksizeInBB)
                    model.EffInitialStacksizeInBBRange = EffStacksizeRange.GetModel();

                else
                    model.EffInitialStacksizeInMRange = EffStacksizeRange.GetModel();
            }

            model.EffInitialStackAmongNextPlayersInBB = Range.ZeroToInf;
            model.EffInitialStackAmongNextPlayersInM = Range.ZeroToInf;
            if (!EffStackAmongNextPlayersRange.GetModel().Equals(Range.ZeroToInf))
            {
                if (IsEffStackAmongNextPlayersInBB)
                    model.EffInitialStackAmongNextPlayersInBB = EffStackAmongNextPlayersRange.GetModel();

                else
                    model.EffInitialStackAmongNextPlayersInM = EffStackAmongNextPlayersRange.GetModel();
            }

            // These two go straight through as one range plus the BB flag. Their M flags are not
            // written, because SetModel derives them from the BB flag.
            model.EffStackOnFirstActionRange = EffStackOnFirstActionRange.GetModel();
            model.IsEffStackOnFirstActionInBB = IsEffStackOnFirstActionInBB;

            model.EffStackOnFirstActionAmongVpipedRange = EffStackOnFirstActionAmongVpipedRange.GetModel();
            model.IsEffStackOnFirstActionAmongVpipedInBB = IsEffStackOnFirstActionAmongVpipedInBB;

            model.Position = PlayersPositions.GetModel();
            model.HerosPosition = HerosPositions.GetModel();
            model.HideWhenPlayerFolded = HideIfPlayerFolded;
            // Filter lists are stored as id lists, in the order the list view models' GetModel
            // returns them.
            model.ExcludingFilters = ExcludingFilters.GetModel().Select(x => x.Id).ToList();
            model.FiltersToHit = IncludingFilters.GetModel().Select(x => x.Id).ToList();
            model.IsExcludingFiltersOR = IsExcludingFiltersOr;
            model.IsIncludingFiltersOR = IsIncludingFiltersOr;

            model.HandsRange = HandsRange.GetModel();
            
            // The position flags go back to the same model fields SetModel read them from. The two
            // "doesn't matter" flags are not written.
            model.IsInPositionToHero = IsInPositionToHeroOnPostflop;
            model.IsOutOfPositionToHero = IsOutOfPositionToHeroOnPostflop;

            model.IsInPositionToHeroPreflop = IsActsOnPreflopAfterHero;
            model.IsOutOfPositionToHeroPreflop = IsActsOnPreflopBeforeHero;
            
            model.IsFish = IsFish;

            model.ShowOnFlop = ShowOnFlop;
            model.ShowOnPreflop = ShowOnPreflop;
            model.ShowOnTurn = ShowOnTurn;
            model.ShowOnRiver = ShowOnRiver;

            model.IsIgnored = IsIgnored;

            model.IsZoom = IsZoom;

            model.Opportunities = OpportunitiesRange.GetModel();
            
            // Writes back the range as it stands after SetModel's 2–10 clamp and any later edits.
            model.PlayersLeftRange = PlayersLeftInHandRange.GetModel();

            // When the selection has not changed, the model keeps whatever room lists it already
            // had.
            if (RoomsDialog.WasSelectionChanged)
            {
                var selectedTables = RoomsDialog.GetModel();
                // With RoomsCount 10, selecting all 10 or none clears both lists. Three selected
                // rooms, fewer than 10/2 = 5, are stored as IncludingRooms. Five or more, say 7,
                // are stored as the 3 unselected rooms in ExcludingRooms. The halving uses integer
                // division, so with 9 rooms a selection of 4 is already stored as an exclusion
                // list of 5.
                if (selectedTables.Count == RoomsHelper.RoomsCount || selectedTables.Count == 0)
                {
                    model.IncludingRooms = null;
                    model.ExcludingRooms = null;
                }
                else if (selectedTables.Count < RoomsHelper.RoomsCount / 2)
                {
                    model.ExcludingRooms = null;
                    model.IncludingRooms = selectedTables.ToList();
                }
                else
                {
                    model.IncludingRooms = null;
                    model.ExcludingRooms = RoomsHelper.AllRooms.Except(selectedTables).ToList();
                }
            }

            // Returns the instance that was passed in, not a copy.
            return model;
        }

        public RangeViewModel PlayersInHandRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _playersInHandRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _playersInHandRange = value;
                RaisePropertyChanged(nameof(PlayersInHandRange));
            }
        }

        public RangeViewModel BigBlindRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _bigBlindRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bigBlindRange = value;
                RaisePropertyChanged(nameof(BigBlindRange));
            }
        }

        public RangeViewModel AnteRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _anteRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _anteRange = value;
                RaisePropertyChanged(nameof(AnteRange));
            }
        }

        /// <summary>
        /// One editor serves both units; IsStacksizeInBB decides which model range it is written
        /// to. Changing a unit flag does not convert the numbers in the editor.
        /// </summary>
        public RangeViewModel StacksizeRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _stacksizeRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _stacksizeRange = value;
                RaisePropertyChanged(nameof(StacksizeRange));
            }
        }

        /// <summary>
        /// GetModel reads only IsStacksizeInBB, so the range is routed to M only when that flag is
        /// false. This setter does not change its partner.
        /// </summary>
        public bool IsStacksizeInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isStacksizeInM;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isStacksizeInM = value;
                RaisePropertyChanged(nameof(IsStacksizeInM));
            }
        }

        public bool IsStacksizeInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isStacksizeInBB;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isStacksizeInBB = value;
                RaisePropertyChanged(nameof(IsStacksizeInBB));
            }
        }

        public RangeViewModel EffStacksizeRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _effStacksizeRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _effStacksizeRange = value;
                RaisePropertyChanged(nameof(EffStacksizeRange));
            }
        }

        /// <summary>
        /// Paired with IsInitialEffStacksizeInBB in the same way; GetModel reads only the BB flag.
        /// </summary>
        public bool IsInitialEffStacksizeInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isInitialEffStacksizeInM;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isInitialEffStacksizeInM = value;
                RaisePropertyChanged(nameof(IsInitialEffStacksizeInM));
            }
        }


        public bool IsInitialEffStacksizeInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isInitialEffStacksizeInBB;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isInitialEffStacksizeInBB = value;
                RaisePropertyChanged(nameof(IsInitialEffStacksizeInBB));
            }
        }

        public RangeViewModel HerosStacksizeRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _herosStacksizeRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _herosStacksizeRange = value;
                RaisePropertyChanged(nameof(HerosStacksizeRange));
            }
        }

        public bool IsHerosStacksizeInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isHerosStacksizeInBB;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isHerosStacksizeInBB = value;
                RaisePropertyChanged(nameof(IsHerosStacksizeInBB));
            }
        }

        /// <summary>
        /// Paired with IsHerosStacksizeInBB; GetModel reads only the BB flag.
        /// </summary>
        public bool IsHerosStacksizeInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isHerosStacksizeInM;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isHerosStacksizeInM = value;
                RaisePropertyChanged(nameof(IsHerosStacksizeInM));
            }
        }

        /// <summary>
        /// Saved to EffInitialStackVsHeroInBB or EffInitialStackVsHeroInM, chosen by
        /// IsEffStackVsHeroInBB.
        /// </summary>
        public RangeViewModel EffStackVsHeroRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _effStackVsHeroRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _effStackVsHeroRange = value;
                RaisePropertyChanged(nameof(EffStackVsHeroRange));
            }
        }

        public RangeViewModel EffStackAmongNextPlayersRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _effStackAmongNextPlayersRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _effStackAmongNextPlayersRange = value;
                RaisePropertyChanged(nameof(EffStackAmongNextPlayersRange));
            }
        }

        public bool IsEffStackAmongNextPlayersInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isEffStackAmongNextPlayersInBB;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackAmongNextPlayersInBB = value;
                RaisePropertyChanged(nameof(IsEffStackAmongNextPlayersInBB));
            }
        }

        /// <summary>
        /// Paired with IsEffStackAmongNextPlayersInBB; GetModel reads only the BB flag.
        /// </summary>
        public bool IsEffStackAmongNextPlayersInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isEffStackAmongNextPlayersInM;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackAmongNextPlayersInM = value;
                RaisePropertyChanged(nameof(IsEffStackAmongNextPlayersInM));
            }
        }

        public bool IsEffStackVsHeroInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isEffStackVsHeroInBB;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackVsHeroInBB = value;
                RaisePropertyChanged(nameof(IsEffStackVsHeroInBB));
            }
        }

        /// <summary>
        /// Paired with IsEffStackVsHeroInBB; GetModel reads only the BB flag.
        /// </summary>
        public bool IsEffStackVsHeroInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isEffStackVsHeroInM;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackVsHeroInM = value;
                RaisePropertyChanged(nameof(IsEffStackVsHeroInM));
            }
        }

        public RangeViewModel HandsRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _handsRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _handsRange = value;
                RaisePropertyChanged(nameof(HandsRange));
            }
        }

        public bool ConsiderStacksizeInTheEndOfLastHand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _considerStacksizeInTheEndOfLastHand;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _considerStacksizeInTheEndOfLastHand = value;
                RaisePropertyChanged(nameof(ConsiderStacksizeInTheEndOfLastHand));
            }
        }

        /// <summary>
        /// Backed by _positionsDialog and saved to model.Position; HerosPositions goes to
        /// model.HerosPosition.
        /// </summary>
        public PositionsDialogViewModel PlayersPositions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _positionsDialog;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _positionsDialog = value;
                RaisePropertyChanged(nameof(PlayersPositions));
            }
        }

        public PositionsDialogViewModel HerosPositions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _herosPositionsDialog;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _herosPositionsDialog = value;
                RaisePropertyChanged(nameof(HerosPositions));
            }
        }

        /// <summary>
        /// Saved to model.FiltersToHit as ids; IsIncludingFiltersOr goes to IsIncludingFiltersOR.
        /// </summary>
        public ListViewModel<Filter, MultiEntityViewModel<Filter>> IncludingFilters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _includingFilters;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _includingFilters = value;
                RaisePropertyChanged(nameof(IncludingFilters));
            }
        }

        public ListViewModel<Filter, MultiEntityViewModel<Filter>> ExcludingFilters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _excludingFilters;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _excludingFilters = value;
                RaisePropertyChanged(nameof(ExcludingFilters));
            }
        }

        public bool IsIncludingFiltersOr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isIncludingFiltersOR;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isIncludingFiltersOR = value;
                RaisePropertyChanged(nameof(IsIncludingFiltersOr));
            }
        }

        public bool IsExcludingFiltersOr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isExcludingFiltersOR;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isExcludingFiltersOR = value;
                RaisePropertyChanged(nameof(IsExcludingFiltersOr));
            }
        }

        /// <summary>
        /// Stored as model.IsInPositionToHero.
        /// </summary>
        public bool IsInPositionToHeroOnPostflop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isInPositionToHeroOnPostflop;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The field must be assigned before ReplacePositioning runs, because that method
                // reads this property. As a result, the derived flag's notification fires before
                // this property's own.
                _isInPositionToHeroOnPostflop = value;
                ReplacePositioning();
                RaisePropertyChanged(nameof(IsInPositionToHeroOnPostflop));
            }
        }

        public bool IsOutOfPositionToHeroOnPostflop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isOutOfPositionToHeroOnPostflop;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isOutOfPositionToHeroOnPostflop = value;
                ReplacePositioning();
                RaisePropertyChanged(nameof(IsOutOfPositionToHeroOnPostflop));
            }
        }

        /// <summary>
        /// Updated by ReplacePositioning rather than loaded or saved. Setting it directly does not
        /// change the two position flags.
        /// </summary>
        public bool IsPositionPostlopDoesntMatter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isPositionPostlopDoesntMatter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isPositionPostlopDoesntMatter = value;
                RaisePropertyChanged(nameof(IsPositionPostlopDoesntMatter));
            }
        }

        /// <summary>
        /// Stored as model.IsOutOfPositionToHeroPreflop. Like IsActsOnPreflopAfterHero's setter,
        /// this one runs ReplaceActsOnPreflop before notifying.
        /// </summary>
        public bool IsActsOnPreflopBeforeHero
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isActsOnPreflopBeforeHero;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isActsOnPreflopBeforeHero = value;
                ReplaceActsOnPreflop();
                RaisePropertyChanged(nameof(IsActsOnPreflopBeforeHero));
            }
        }

        public bool IsActsOnPreflopAfterHero
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isActsOnPreflopAfterHero;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isActsOnPreflopAfterHero = value;
                ReplaceActsOnPreflop();
                RaisePropertyChanged(nameof(IsActsOnPreflopAfterHero));
            }
        }

        /// <summary>
        /// Updated by ReplaceActsOnPreflop and not written by GetModel. Setting it directly leaves
        /// the before/after flags alone.
        /// </summary>
        public bool IsActsOnPreflopDoesntMatter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isActsOnPreflopDoesntMatter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isActsOnPreflopDoesntMatter = value;
                RaisePropertyChanged(nameof(IsActsOnPreflopDoesntMatter));
            }
        }

        public bool IsReg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isReg;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isReg = value;
                RaisePropertyChanged(nameof(IsReg));
            }
        }

        public bool IsFish
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isFish;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isFish = value;
                RaisePropertyChanged(nameof(IsFish));
            }
        }

        public bool IsZoom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isZoom;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isZoom = value;
                RaisePropertyChanged(nameof(IsZoom));
            }
        }

        public bool IsNotPacific
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isNotPacific;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isNotPacific = value;
                RaisePropertyChanged(nameof(IsNotPacific));
            }
        }

        public RangeViewModel ChipsumRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _chipsumRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _chipsumRange = value;
                RaisePropertyChanged(nameof(ChipsumRange));
            }
        }

        /// <summary>
        /// Each ShowOn setter notifies for itself first and then recomputes IsAllStreetsSelected,
        /// so the aggregate's notification follows the street's.
        /// </summary>
        public bool ShowOnPreflop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _showOnPreflop;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _showOnPreflop = value;
                RaisePropertyChanged(nameof(ShowOnPreflop));
                CheckAllStreetsSelected();
            }
        }

        public bool ShowOnFlop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _showOnFlop;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _showOnFlop = value;
                RaisePropertyChanged(nameof(ShowOnFlop));
                CheckAllStreetsSelected();
            }
        }

        public bool ShowOnTurn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _showOnTurn;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _showOnTurn = value;
                RaisePropertyChanged(nameof(ShowOnTurn));
                CheckAllStreetsSelected();
            }
        }

        public bool ShowOnRiver
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _showOnRiver;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _showOnRiver = value;
                RaisePropertyChanged(nameof(ShowOnRiver));
                CheckAllStreetsSelected();
            }
        }

        /// <summary>
        /// SetModel clamps this editor to 2–10 once, at load; this class does not clamp later
        /// edits.
        /// </summary>
        public RangeViewModel PlayersLeftInHandRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _playersLeftInHandRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _playersLeftInHandRange = value;
                RaisePropertyChanged(nameof(PlayersLeftInHandRange));
            }
        }

        public bool HideIfPlayerFolded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _hideIfPlayerFolded;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _hideIfPlayerFolded = value;
                RaisePropertyChanged(nameof(HideIfPlayerFolded));
            }
        }

        /// <summary>
        /// Unlike the initial stack pairs, this is one stored range with a stored BB flag, so the
        /// unit choice is saved even when the range is unlimited.
        /// </summary>
        public RangeViewModel EffStackOnFirstActionRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _effStackOnFirstActionRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _effStackOnFirstActionRange = value;
                RaisePropertyChanged(nameof(EffStackOnFirstActionRange));
            }
        }

        public bool IsEffStackOnFirstActionInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isEffStackOnFirstActionInBB;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackOnFirstActionInBB = value;
                RaisePropertyChanged(nameof(IsEffStackOnFirstActionInBB));
            }
        }

        public bool IsEffStackOnFirstActionInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isEffStackOnFirstActionInM;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackOnFirstActionInM = value;
                RaisePropertyChanged(nameof(IsEffStackOnFirstActionInM));
            }
        }

        public RangeViewModel EffStackOnFirstActionAmongVpipedRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _effStackOnFirstActionAmongVpipedRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _effStackOnFirstActionAmongVpipedRange = value;
                RaisePropertyChanged(nameof(EffStackOnFirstActionAmongVpipedRange));
            }
        }

        public bool IsEffStackOnFirstActionAmongVpipedInBB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isEffStackOnFirstActionAmongVpipedInBB;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackOnFirstActionAmongVpipedInBB = value;
                RaisePropertyChanged(nameof(IsEffStackOnFirstActionAmongVpipedInBB));
            }
        }

        public bool IsEffStackOnFirstActionAmongVpipedInM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isEffStackOnFirstActionAmongVpipedInM;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEffStackOnFirstActionAmongVpipedInM = value;
                RaisePropertyChanged(nameof(IsEffStackOnFirstActionAmongVpipedInM));
            }
        }

        public bool IsPlayerDidOpenRaise
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isPlayerDidOpenRaise;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isPlayerDidOpenRaise = value;
                RaisePropertyChanged(nameof(IsPlayerDidOpenRaise));
            }
        }

        public bool IsPlayerDid3bet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isPlayerDid3bet;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isPlayerDid3bet = value;
                RaisePropertyChanged(nameof(IsPlayerDid3bet));
            }
        }

        public bool IsPlayerDidCall3bet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isPlayerDidCall3bet;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isPlayerDidCall3bet = value;
                RaisePropertyChanged(nameof(IsPlayerDidCall3bet));
            }
        }

        public bool IsPlayerDidCallOpenRaise
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isPlayerDidCallOpenRaise;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isPlayerDidCallOpenRaise = value;
                RaisePropertyChanged(nameof(IsPlayerDidCallOpenRaise));
            }
        }

        public bool IsHuOnFlop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isHuOnFlop;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isHuOnFlop = value;
                RaisePropertyChanged(nameof(IsHuOnFlop));
            }
        }

        /// <summary>
        /// Normally kept up to date by CheckAllStreetsSelected. Setting it directly does not change
        /// the four ShowOn flags.
        /// </summary>
        public bool IsAllStreetsSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isAllStreetsSelected;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isAllStreetsSelected = value;
                RaisePropertyChanged(nameof(IsAllStreetsSelected));
            }
        }

        public bool IsIgnored
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isIgnored;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isIgnored = value;
                RaisePropertyChanged(nameof(IsIgnored));
            }
        }

        /// <summary>
        /// Saved to model.Opportunities; its picker, OpportunitiesFilterDialog, supplies
        /// OpportuniesFilterId.
        /// </summary>
        public RangeViewModel OpportunitiesRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _opportunitiesRange;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _opportunitiesRange = value;
                RaisePropertyChanged(nameof(OpportunitiesRange));
            }
        }

        public SelectableMultiEntityViewModel<Filter> OpportunitiesFilterDialog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _opportunitiesFilterDialog;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _opportunitiesFilterDialog = value;
                RaisePropertyChanged(nameof(OpportunitiesFilterDialog));
            }
        }

        /// <summary>
        /// Built in SetModel from the model's room lists. GetModel checks its WasSelectionChanged
        /// before touching those lists.
        /// </summary>
        public RoomsDialogViewModel RoomsDialog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _roomsDialog;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _roomsDialog = value;
                RaisePropertyChanged(nameof(RoomsDialog));
            }
        }

        /// <summary>
        /// Recomputes the all-streets flag as the AND of the four ShowOn flags, and assigns it
        /// through the property only when it differs, so no redundant notification is raised.
        /// During SetModel the first ShowOn assignments can flip it briefly before the last one
        /// settles it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckAllStreetsSelected()
        {
            var isAllStreetsSelected = ShowOnPreflop && ShowOnFlop && ShowOnTurn && ShowOnRiver;
            if (_isAllStreetsSelected != isAllStreetsSelected)
                IsAllStreetsSelected = isAllStreetsSelected;
        }

        /// <summary>
        /// Forwards a property change from any subscribed child editor to Changed, without checking
        /// which property changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Changed();
        }

        /// <summary>
        /// Keeps IsActsOnPreflopDoesntMatter in step with the other two flags. While
        /// IsActsOnPreflopBeforeHero is false, it ends up as the negation of
        /// IsActsOnPreflopAfterHero; while BeforeHero is true, it is left untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReplaceActsOnPreflop()
        {
            // Already in step, so there is nothing to do. Example: AfterHero false and
            // DoesntMatter true returns here.
            if (IsActsOnPreflopDoesntMatter == (IsActsOnPreflopAfterHero == false))
                return;

            // When "before hero" is chosen, the derived flag is not changed.
            if (IsActsOnPreflopBeforeHero)
                return;

            // Reached only when DoesntMatter equals AfterHero, so flipping it makes it the
            // negation. AfterHero true with DoesntMatter true turns DoesntMatter false; AfterHero
            // false with DoesntMatter false turns it true.
            IsActsOnPreflopDoesntMatter = !IsActsOnPreflopDoesntMatter;
        }

        /// <summary>
        /// Postflop twin of ReplaceActsOnPreflop. While IsOutOfPositionToHeroOnPostflop is false,
        /// IsPositionPostlopDoesntMatter is driven to the negation of IsInPositionToHeroOnPostflop;
        /// otherwise it is left as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReplacePositioning()
        {
            // Example: in position true with doesn't-matter false is already in step and returns
            // here.
            if (IsPositionPostlopDoesntMatter == (IsInPositionToHeroOnPostflop == false))
                return;

            if (IsOutOfPositionToHeroOnPostflop)
                return;

            // Flips through the property setter, so PropertyChanged fires for the derived flag.
            IsPositionPostlopDoesntMatter = !IsPositionPostlopDoesntMatter;
        }

        /// <summary>
        /// Forwards any property change it receives to Changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Changed();
        }

        /// <summary>
        /// Raises Changed on any change to the including list's Items collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Changed();
        }

        /// <summary>
        /// Raises Changed on any change to the excluding list's Items collection; it is a separate
        /// handler from FilterList_CollectionChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExcludingFilters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Changed();
        }
    }
}
