/*
 * Drives a HUD drawn over a replayer window. When the replayer loads a hand, that hand is rewound
 * to its first state and the HUD is created or refreshed for it. Each later step rebuilds the HUD
 * from a partial hand cut at the last action shown. The view model's CurrentHandChanged event
 * feeds CurrentReplayingHandChanged, which moves the HandStateChanged subscription onto the new
 * hand. Every handler takes the same lock, and exceptions inside the handler bodies are logged
 * rather than rethrown.
 */
using System;
using System.Linq;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Hud;
using ZenreVex.Replayer;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Common;
using ZenreVex.AdvancedFilter;
using Gurock.SmartInspect;
using Common;

namespace ZenreVex.Hud
{
    public class ReplayerHudController : IDisposable
    {
        /// <summary>
        /// Takes its dependencies directly. The window constructor below chains here with the
        /// current RegHelperProvider and Workflow registrations.
        /// </summary>
        public ReplayerHudController(IRegHelper regHelper, IProfileForGametypeProvider profileForGametypeProvider, IActionHitsStatRanges actionHitsStatRanges)
        {
            IRegHelper = regHelper;
            ProfileForGametypeProvider = profileForGametypeProvider;
            IActionHitsStatRanges = actionHitsStatRanges;

            _hudProfileProxyProvider = new HudProfileProxyProvider();
            _filterCheckProxyProvider = new FilterCheckProxyProvider();
        }

        /// <summary>
        /// The HUD over the replayer window of the handle, following the hands the replayer shows.
        /// </summary>
        public ReplayerHudController(IntPtr tableHandle, ReplayerViewModel replayerViewModel)
            : this(RegHelperProvider.Current, Workflow.Get<IProfileForGametypeProvider>(), Workflow.Get<IActionHitsStatRanges>())
        {
            // The handle and the name "Replayer" are stamped onto every hand before HUD data is
            // built.
            TableHndle = tableHandle;
            Name = "Replayer";
            // Replaces the object set by the field initializer. All handlers lock on whichever
            // instance is left here.
            _lockObject = new object();
            _SessionAdvanced = LogSessions.Replayer;
            // If no hand is loaded yet, the room falls back to the enum's default. IsReplayer
            // marks this manager's HUD as a replayer HUD.
            _tableHudManager = new TableHudManager(tableHandle, replayerViewModel.CurrentHand?.Hand.Room ?? default(Rooms), IRegHelper) { IsReplayer = true };
            _replayerViewModel = replayerViewModel;

            // The window starts the HUD for the hand shown at load; its steps and later hands are
            // followed from here.
            _currentReplayerHandViewModel = replayerViewModel.CurrentHand;
            // Subscribes only if a hand is already loaded. Otherwise the first CurrentHandChanged
            // sets up the subscription.
            if (_currentReplayerHandViewModel != null)
                _currentReplayerHandViewModel.HandStateChanged += CurrentHandStateChanged;
            replayerViewModel.CurrentHandChanged += CurrentReplayingHandChanged;
        }

        public ReplayerViewModel ReplayerViewModel
        {
            get => _replayerViewModel;
            set => _replayerViewModel = value;
        }

        public void OnHandStarted(Hand hand, string nicknameOnPrefferedSeat)
        {
            lock (_lockObject)
            {
                LogSessions.Replayer.EnterMethod(string.Format("ReplayerHudController.OnHandStarted, gameNumber = {0}, nicknameOnPrefferedSeat={1}",
                    hand.GameNumber, nicknameOnPrefferedSeat));
                try
                {
                    // Replaces the parameter with the helper's initial-state result, so actions
                    // already played are not reflected.
                    hand = ZenreVex.ParseAndProcess.HandHelper.GetHandInInitialStateProcessed(hand);

                    hand.TableName = Name;
                    hand.TableHwnd = TableHndle;
                    hand.IsDynamic = true;
                    
                    // Looks up the player on the preferred seat by nickname, falling back to the
                    // hero when no nickname is given.
                    HudData hudData = HudDataHelper.GetHudDataOnHandStart(hand, HandSources.Replayer,
                        hand.GetPlayer(nicknameOnPrefferedSeat ?? hand.Heroname), _SessionAdvanced, HudProfile);

                    if (hudData != null)
                    {
                        hudData.IsEditorsPreview = IsEditorsPreview;
                        hudData.TableHudManager = _tableHudManager;

                        // IsHudCreated picks the path: the first hand builds the HUD, and later
                        // hands update the existing one.
                        if (!_tableHudManager.IsHudCreated)
                            _tableHudManager.CreateHud(hudData);
                        else
                            _tableHudManager.UpdateHudForNewHand(hudData);
                        
                        // Logs 0 when the proxy list is null.
                        _SessionAdvanced.LogInt("hudData.HudProfile.DisplayFiltersProxies.Count", hudData.HudPopupProxy.DisplayFiltersProxies?.Count ?? 0);
                    }
                    else
                        _SessionAdvanced.LogErrorUnqiue("HudData is null");
                }
                catch (Exception ex)
                { _SessionAdvanced.LogExceptionUnique("ReplayerHudController.OnHandStarted", ex); }

                LogSessions.Replayer.LeaveMethod("ReplayerHudController.OnHandStarted");
            }
        }

        /// <summary>
        /// Rebuilds HUD data for one step of the current hand. A null lastAction means the state
        /// before any action, and the nickname defaults to the hero.
        /// </summary>
        public void OnHandStateChanged(Hand hand, ActionInHand lastAction, Streets lastStreet, string nicknameOnPrefferedSeat = null)
        {
            lock (_lockObject)
            {
                LogSessions.Replayer.EnterMethod(string.Format("OnHandStateChanged, lastAction={0}, lastStreet = {1}",
                    lastAction, lastStreet));
                try
                {
                    // Preconditions: a hand must be tracked, and it must equal the hand passed in.
                    // Either failure is thrown and then caught and logged below.
                    if (_currentReplayerHandViewModel == null)
                            throw new InvalidOperationException("OnHandStateChanged called but _currentReplayerHandViewModel is null");

                    if (_currentReplayerHandViewModel.Hand != hand)
                    {
                        throw new InvalidOperationException(
                                "OnHandStateChanged called before OnHandStarted called for the given hand");
                    }

                    // Cuts the hand at lastAction's position in the flat list of all actions. For
                    // example, if it is the fourth action, index 3 is passed together with
                    // lastStreet.
                    Hand partialHand = lastAction != null
                        ? HandHelper.GetPartialHandProcessed(hand, hand.GetAllActions().ToList().IndexOf(lastAction), lastStreet)
                        : ZenreVex.ParseAndProcess.HandHelper.GetHandInInitialStateProcessed(hand);

                    partialHand.TableName = Name;
                    partialHand.TableHwnd = TableHndle;
                    partialHand.IsDynamic = true;

                    HudData hudData = HudDataHelper.GetHudDataOnActionInHand(partialHand, HandSources.Replayer,
                        partialHand.GetPlayer(nicknameOnPrefferedSeat ?? hand.Heroname), _SessionAdvanced, HudProfile);

                    if (hudData != null)
                    {
                        hudData.IsEditorsPreview = IsEditorsPreview;
                        hudData.TableHudManager = _tableHudManager;
                    }

                    // Unlike OnHandStarted, this only updates an existing HUD and never creates
                    // one.
                    _tableHudManager.UpdateHudForHand(hudData);
                }
                catch (Exception ex)
                {
                    _SessionAdvanced.LogExceptionUnique("in ReplayerHudController.OnHandStateChanged", ex);
                }

                LogSessions.Replayer.LeaveMethod("OnHandStateChanged");
            }            
        }

        /// <summary>
        /// Handles a newly shown hand. It rewinds the hand if it is mid-way, starts the HUD for it,
        /// and then moves the step subscription off the previous hand.
        /// </summary>
        private void CurrentReplayingHandChanged(ReplayerHandViewModel newReplayerHand)
        {
            lock (_lockObject)
            {
                LogSessions.Replayer.EnterMethod(string.Format("OnReplayerHandChanged, .CurrentHandState.IsFirstState = {0}, .Hand.GameNumber = {1}",
                        newReplayerHand.CurrentHandState.IsFirstState, newReplayerHand.Hand.GameNumber));
                try
                {
                    if (!newReplayerHand.CurrentHandState.IsFirstState)
                        newReplayerHand.Restart();

                    // OnHandStarted takes _lockObject again. C# locks are reentrant on the same
                    // thread, so this nested lock does not block.
                    OnHandStarted(newReplayerHand.Hand, newReplayerHand.NicknameOnPrefferedSeat);

                    // Unsubscribing from the old hand stops the controller reacting to steps of a
                    // hand that is no longer shown.
                    if (_currentReplayerHandViewModel != null)
                        _currentReplayerHandViewModel.HandStateChanged -= CurrentHandStateChanged;

                    _currentReplayerHandViewModel = newReplayerHand;

                    _currentReplayerHandViewModel.HandStateChanged += CurrentHandStateChanged;
                }
                catch (Exception ex)
                { LogSessions.Replayer.LogExceptionUnique("in ReplayerHudController.OnReplayingHandChanged", ex); }

                LogSessions.Replayer.LeaveMethod("OnReplayerHandChanged");
            }           
        }

        /// <summary>
        /// Skips final states, so the HUD keeps the last non-final step of the hand.
        /// </summary>
        private void CurrentHandStateChanged(ReplayerHandViewModel sender, ReplayerHandState args)
        {
            lock (_lockObject)
            {
                if (!args.IsFinalState)
                    OnHandStateChanged(sender.Hand, args.LastActionInHand, args.Street);
            }
        }

        public void Dispose()
        {
            _tableHudManager?.Dispose();
        }

        private ReplayerViewModel _replayerViewModel;
        private readonly IntPtr TableHndle;
        private readonly TableHudManager _tableHudManager;
        public IRegHelper IRegHelper;
        public IProfileForGametypeProvider ProfileForGametypeProvider;
        public IActionHitsStatRanges IActionHitsStatRanges;
        private readonly HudProfileProxyProvider _hudProfileProxyProvider;
        private readonly FilterCheckProxyProvider _filterCheckProxyProvider;
        private SessionAdvanced _SessionAdvanced;
        private string Name;
        /// <summary>
        /// Shared by all handlers. Because it is public, outside code can also lock on it.
        /// </summary>
        public object _lockObject = new object();
        /// <summary>
        /// Passed into every HudDataHelper call. It stays null until a caller sets it.
        /// </summary>
        public HudProfile HudProfile;
        /// <summary>
        /// Copied onto each HudData built here.
        /// </summary>
        public bool IsEditorsPreview = false;
        /// <summary>
        /// The hand whose HandStateChanged is subscribed. OnHandStateChanged compares the incoming
        /// hand against it.
        /// </summary>
        private ReplayerHandViewModel _currentReplayerHandViewModel;
    }
}
