using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Replayer.Chips;

namespace ZenreVex.Replayer
{
    /// <summary>
    /// View model for replaying one hand. It keeps the list of precomputed hand states, the index
    /// of the shown state, and the layout values scaled from the replayer profile to the current
    /// size.
    /// </summary>
    public class ReplayerHandViewModel : ObservableObject
    {
        #region Fields

        private Hand _hand;
        private string _nicknameOnPrefferedSeat;

        /// <summary>
        /// Action to be called when new street cards should be animated.
        /// </summary>
        private Action<Streets> _streetCardsAnimatedEvent;

        /// <summary>
        /// Action to be called when the cards of a certain street should be animated back (to the deck).
        /// </summary>
        private Action<Streets> _streetCardsBackAnimatedEvent;

        /// <summary>
        /// Action to be called when the new hand state is set.
        /// </summary>
        private Action<ReplayerHandViewModel, ReplayerHandState> _handStateChangedEvent;

        /// <summary>
        /// Defines whether hand is being played.
        /// </summary>
        private bool _isAutoPlaying;

        /// <summary>
        /// Timer that plays the hand automatically.
        /// </summary>
        private DispatcherTimer _autoActionTimer;

        /// <summary>
        /// All states of the hand.
        /// </summary>
        private List<ReplayerHandState> _handStates;

        /// <summary>
        /// Passed to every seat on creation and on arrange to position the seats for this table
        /// size.
        /// </summary>
        public int TableSize;

        private Size _replayerSize;
        private Point _playingAreaVerticalOffset;
        private Point _boardCardsStartPoint;
        private Point _potStartPoint;
        private Point _potChipsStartPoint;
        private double _potFontSize;
        private double _boardCardWidth;
        private List<Card> _boardCards;
        private double _pot;
        private List<List<ReplayerChip>> _potChipHeaps;
        private double _initialPot;
        private double _chipWidth;
        private double _colorMarkerWidth;

        #endregion

        #region Properties

        /// <summary>
        /// Hand to replay.
        /// </summary>
        public Hand Hand
        {
            get => _hand;
            set => _hand = value;
        }

        /// <summary>
        /// Holds nickname of the player that the hand replay is made for.
        /// Helps viewing hand from a different perspective (under our nick!).
        /// </summary>
        public string NicknameOnPrefferedSeat
        {
            get => _nicknameOnPrefferedSeat;
            set => _nicknameOnPrefferedSeat = value;
        }


        /// <summary>
        /// Replayer profile used to apply to all elements of the replayer.
        /// </summary>
        public ReplayerProfile ReplayerProfile { get; set; }

        /// <summary>
        /// Table image to replay hand on.
        /// </summary>
        public BitmapImage TableImage { get; set; }

        /// <summary>
        /// All seats.
        /// </summary>
        public List<ReplayerSeatViewModel> Seats { get; set; }

        /// <summary>
        /// Current size of replayer.
        /// </summary>
        public Size ReplayerSize
        {
            get => _replayerSize;
            set
            {
                // Layout is recomputed on every size change before listeners are notified, so
                // bindings see the scaled values.
                _replayerSize = value;
                OnReplayerSizeChanged();
                RaisePropertyChanged("ReplayerSize");
            }
        }

        /// <summary>
        /// Provides offset for the game area panel.
        /// Also applied to all seats to provide relative anchors.
        /// </summary>
        public Point PlayingAreaVerticalOffset
        {
            get => _playingAreaVerticalOffset;
            set
            {
                _playingAreaVerticalOffset = value;
                RaisePropertyChanged("PlayingAreaVerticalOffset");
            }
        }

        /// <summary>
        /// Top left corner of the cards on the board.
        /// </summary>
        public Point BoardCardsStartPoint
        {
            get => _boardCardsStartPoint;
            set
            {
                _boardCardsStartPoint = value;
                RaisePropertyChanged("BoardCardsStartPoint");
            }
        }

        /// <summary>
        /// Top left corner of the pot.
        /// </summary>
        public Point PotStartPoint
        {
            get => _potStartPoint;
            set
            {
                _potStartPoint = value;
                RaisePropertyChanged("PotStartPoint");
            }
        }

        /// <summary>
        /// Chips start drawing from this point.
        /// </summary>
        public Point PotChipsStartPoint
        {
            get => _potChipsStartPoint;
            set
            {
                _potChipsStartPoint = value;
                RaisePropertyChanged("PotChipsStartPoint");
            }
        }

        /// <summary>
        /// Pot total font size.
        /// </summary>
        public double PotFontSize
        {
            get => _potFontSize;
            set
            {
                _potFontSize = value;
                RaisePropertyChanged("PotFontSize");
            }
        }

        /// <summary>
        /// Single board card width (based on replayer profile coefficient).
        /// </summary>
        public double BoardCardWidth
        {
            get => _boardCardWidth;
            set
            {
                _boardCardWidth = value;
                RaisePropertyChanged("BoardCardWidth");
            }
        }

        /// <summary>
        /// Cards on the board.
        /// </summary>
        public List<Card> BoardCards
        {
            get => _boardCards;
            set
            {
                _boardCards = value;
                RaisePropertyChanged("BoardCards");
            }
        }

        /// <summary>
        /// Pot.
        /// </summary>
        public double Pot
        {
            get => _pot;
            set
            {
                _pot = value;
                RaisePropertyChanged("Pot");
            }
        }

        /// <summary>
        /// Chips in the pot.
        /// </summary>
        public List<List<ReplayerChip>> PotChipHeaps
        {
            get => _potChipHeaps;
            set
            {
                _potChipHeaps = value;
                RaisePropertyChanged("PotChipHeaps");
            }
        }

        /// <summary>
        /// Initial pot size.
        /// </summary>
        public double InitialPot
        {
            get => _initialPot;
            set
            {
                _initialPot = value;
                RaisePropertyChanged("InitialPot");
            }
        }

        /// <summary>
        /// Replayer current state index.
        /// </summary>
        public int CurrentHandStateIndex { get; set; }

        /// <summary>
        /// Width of a chip.
        /// </summary>
        public double ChipWidth
        {
            get => _chipWidth;
            set
            {
                _chipWidth = value;
                RaisePropertyChanged("ChipWidth");
            }
        }

        /// <summary>
        /// Width of color marker on the chip.
        /// </summary>
        public double ColorMarkerWidth
        {
            get => _colorMarkerWidth;
            set
            {
                _colorMarkerWidth = value;
                RaisePropertyChanged("ColorMarkerWidth");
            }
        }

        /// <summary>
        /// Determines whether replayer is still playing (autoplay mode).
        /// </summary>
        public bool IsAutoPlaying
        {
            get => _isAutoPlaying;
            set => _isAutoPlaying = value;
        }

        /// <summary>
        /// Current state of the hand.
        /// </summary>
        public ReplayerHandState CurrentHandState => HandStates[CurrentHandStateIndex];

        /// <summary>
        /// All states of the hand.
        /// </summary>
        public List<ReplayerHandState> HandStates
        {
            get => _handStates;
            set => _handStates = value;
        }


        #endregion

        #region ICommand Hooks

        /// <summary>
        /// Called when the "next action" is activated.
        /// </summary>
        public ICommand NextActionCommand { get; set; }

        /// <summary>
        /// Called when the "previous action" is activated.
        /// </summary>
        public ICommand PreviousActionCommand { get; set; }

        /// <summary>
        /// Called when the "stop" is activated.
        /// </summary>
        public ICommand StopCommand { get; set; }

        /// <summary>
        /// Called when the "play" is activated.
        /// </summary>
        public ICommand PlayCommand { get; set; }

        /// <summary>
        /// Called when the "restart" is activated.
        /// </summary>
        public ICommand RestartCommand { get; set; }

        /// <summary>
        /// Called when the "scroll to the end" is activated.
        /// </summary>
        public ICommand ScrollToTheEndCommand { get; set; }

        #endregion

        #region Public enents

        /// <summary>
        /// Raises when new street cards should be animated.
        /// </summary>
        public event Action<Streets> StreetCardsAnimated
        {
            // Explicit accessors keep the handler lists in private delegate fields so they can be
            // invoked directly.
            add { _streetCardsAnimatedEvent += value; }
            remove { _streetCardsAnimatedEvent -= value; }
        }

        /// <summary>
        /// Raises when the cards of a certain street should be animated back (to the deck).
        /// </summary>
        public event Action<Streets> StreetCardsBackAnimated
        {
            add { _streetCardsBackAnimatedEvent += value; }
            remove { _streetCardsBackAnimatedEvent -= value; }
        }

        /// <summary>
        /// Raises when the new hand state is set.
        /// </summary>
        public event Action<ReplayerHandViewModel, ReplayerHandState> HandStateChanged
        {
            add { _handStateChangedEvent += value; }
            remove { _handStateChangedEvent -= value; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Replays the hand from its first state, on the skin chosen for its room.
        /// </summary>
        /// <param name="hand">Hand to replay</param>
        /// <param name="nicknameOnPrefferedSeat">Player seated at the bottom; null for the hero</param>
        public ReplayerHandViewModel(Hand hand, string nicknameOnPrefferedSeat)
        {
            _hand = hand;
            _nicknameOnPrefferedSeat = nicknameOnPrefferedSeat;
            TableSize = hand.TableSize;
            ReplayerProfile = Workflow.Get<ReplayerProfilesProvider>()?.GetProfile(hand.Room) ?? new ReplayerProfile();
            if (ReplayerProfile.TableImagePath != null)
                TableImage = new BitmapImage(new Uri(ReplayerProfile.TableImagePath));
            _replayerSize = new Size(ConfigReplayer.I.ReplayerWidth, ConfigReplayer.I.ReplayerWidth / ReplayerProfile.AspectRatio);
            HandStates = ReplayerHandStatesBuilder.Build(hand);

            CreateCommands();
            SetHandState(HandStates[0], false);
            OnReplayerSizeChanged();
        }

        /// <summary>
        /// Each command's CanExecute reads the current index and autoplay flag, so they depend on
        /// HandStates being set before the UI queries them.
        /// </summary>
        private void CreateCommands()
        {
            NextActionCommand = new RelayCommand(OnNextActionExecute, AllowNextAction);
            PreviousActionCommand = new RelayCommand(OnPreviousActionExecute, AllowPreviousAction);
            PlayCommand = new RelayCommand(OnPlayExecute, AllowActivatePlay);
            StopCommand = new RelayCommand(ExecuteStop, AllowModifyAutoplay);
            RestartCommand = new RelayCommand(ExecuteRestart, AllowRestart);
        }

        #endregion

        #region Command hooks' event handlers


        /// <summary>
        /// Fires on restart event.
        /// </summary>
        private void ExecuteRestart()
        {
            Restart();
        }

        /// <summary>
        /// Fires when play is requested.
        /// </summary>
        public void OnPlayExecute()
        {
            // A second Play while already playing must not restart or double-start the timer.
            if (IsAutoPlaying)
                return;

            IsAutoPlaying = true;

            // The timer is created once and reused; the interval is read from the config only at
            // creation, so later config changes do not affect it.
            if (_autoActionTimer == null)
            {
                _autoActionTimer = new DispatcherTimer();
                _autoActionTimer.Interval =
                    TimeSpan.FromMilliseconds(ConfigReplayer.I.AutoPlayActionIntervalMs);
                _autoActionTimer.Tick += autoActionTimer_Tick;
            }
            _autoActionTimer.Start();
        }

        /// <summary>
        /// Fires when stop is requested.
        /// </summary>
        private void ExecuteStop()
        {
            // The flag is cleared even if the timer was never created, so Stop is harmless before
            // the first Play.
            IsAutoPlaying = false;
            if (_autoActionTimer != null)
            {
                _autoActionTimer.Stop();
            }
        }

        /// <summary>
        /// Fires when next action should be played.
        /// </summary>
        public void OnNextActionExecute()
        {
            // SetHandState must run before the index moves: it compares
            // HandStates[CurrentHandStateIndex] with the target to pick the chip animation
            // direction. The old index is also read as the previous state just below. There is no
            // bounds check here, so this relies on AllowNextAction having been true.
            var nextHandState = HandStates[CurrentHandStateIndex + 1];
            SetHandState(nextHandState, true);
            AddAnimationsToNextState(HandStates[CurrentHandStateIndex], nextHandState);
            // The index advances only after both the state and the animations have been applied,
            // because both read the old index as the starting state.
            CurrentHandStateIndex++;
        }

        /// <summary>
        /// Fires when previous action should be played.
        /// </summary>
        public void OnPreviousActionExecute()
        {
            // Mirror of the next step: the state and the animations read the current index as the
            // starting point, so the index is decremented last. This relies on AllowPreviousAction
            // having been true.
            var previousHandState = HandStates[CurrentHandStateIndex - 1];
            SetHandState(previousHandState, true);
            AddAnimationsToPreviosState(HandStates[CurrentHandStateIndex], previousHandState);
            CurrentHandStateIndex--;
        }

        /// <summary>
        /// Restarts hand player to show the beginning of the hand.
        /// </summary>
        public void Restart()
        {
            // Not animated, so the direction check on CurrentHandStateIndex in SetHandState is
            // skipped and the index can be reset afterwards.
            SetHandState(HandStates[0], false);
            CurrentHandStateIndex = 0;
        }

        #endregion

        #region Public methods (hand state processors)

        /// <summary>
        /// Sets new state of hand to the replayer
        /// </summary>
        /// <param name="handState">New state</param>
        /// <param name="animated">True - if the player needs to animate getting to the new hand state</param>
        public void SetHandState(ReplayerHandState handState, bool animated)
        {
            // Any failure while applying the state is logged and swallowed, so properties set
            // before the failing step keep their new values while later ones keep the old.
            try
            {
                Pot = (ConfigReplayer.I.ShowBbsInsteadOfAmounts
                        ? Math.Round(handState.PotInBB, 2)
                        : Math.Round(handState.Pot, 2))
                    .Rounded(2);

                // Chip heaps are always built from the initial pot in amounts, even when the text
                // shows big blinds, so the drawn chips do not change with the display mode.
                PotChipHeaps = ChipHelper.GetChipHeaps(
                    ChipHelper.GetChips(handState.InitialPot.Rounded(2), ReplayerProfile.Chips),
                    ReplayerProfile.MaxChipHeapsInPot,
                    ReplayerProfile.MaxChipsInHeap);

                InitialPot = (ConfigReplayer.I.ShowBbsInsteadOfAmounts
                        ? Math.Round(handState.InitialPotInBB, 2)
                        : Math.Round(handState.InitialPot, 2))
                    .Rounded(2);

                BoardCards = handState.BoardCards?.ToList();

                // Seat view models are created once, from the first state applied. Later states
                // are matched to them by position, so every state must list the same seats in the
                // same order and at least as many as the first.
                if (Seats == null)
                {
                    Seats = handState.Seats.Select(a => new ReplayerSeatViewModel(a, ReplayerProfile, TableSize, this))
                        .ToList();
                }
                else
                {
                    for (var i = 0; i < handState.Seats.Count; i++)
                    {
                        Seats[i].SetState(handState.Seats[i]);
                        if (animated)
                        {
                            //code below helps replayer animate chips to the pot stack and back to the seat
                            //one step can differ from another for 2 or more actions!
                            //so we need to know in advance - where moves the chips to (to the seat or back to pot)
                            if (HandStates[CurrentHandStateIndex].StateIndex < handState.StateIndex)
                                Seats[i].AnimateStateSwitchToNext(HandStates[CurrentHandStateIndex].Seats[i],
                                    handState.Seats[i]);
                            else
                                Seats[i].AnimateStateSwitchToPrevious(HandStates[CurrentHandStateIndex].Seats[i],
                                    handState.Seats[i]);
                        }
                    }
                }
                _handStateChangedEvent?.Invoke(this, handState);
            }
            catch (Exception ex)
            {
                LogSessions.Main.LogException("in ReplayerHandViewModel.SetHandState", ex);
            }
        }

        /// <summary>
        /// Handles the launch of required actions to animate changes to next state.
        /// </summary>
        /// <param name="prevHandState">Previous hand state</param>
        /// <param name="newHandState">New hand state</param>
        public void AddAnimationsToNextState(ReplayerHandState prevHandState, ReplayerHandState newHandState)
        {
            // Streets are compared by their enum order, so only a move to a later street triggers
            // the board-card and pot-collection animation.
            if (newHandState != null && prevHandState != null && newHandState.Street > prevHandState.Street)
            {
                //do street cards animation to the left from right deck
                Seats?.NotNull().ForEach(x =>
                {
                    // Bets are taken from the state being left, so each seat still shows the bet
                    // it had before the chips move into the pot.
                    var seatState = prevHandState.GetSeatState(x.Nickname);
                    x.BetAmount = (ConfigReplayer.I.ShowBbsInsteadOfAmounts
                        ? seatState.BetAmountInBB
                        : seatState.BetAmount).Rounded(2);
                    // The chip amount always uses the raw bet, not the big-blind value, so the
                    // chips drawn match real money whichever display mode is on.
                    x.ChipsAmount = seatState.BetAmount.Rounded(2);
                    x.RaiseChipsToPotAnimated(PotChipsStartPoint);
                });

                _streetCardsAnimatedEvent?.Invoke(newHandState.Street);
            }

            //hides the pot when the hand is over
            if (newHandState != null && newHandState.IsFinalState)
            {
                // In the final state the pot is cleared, so its text and chips disappear once the
                // hand is over.
                Pot = 0;
                InitialPot = 0;
                PotChipHeaps = null;
            }
        }

        /// <summary>
        /// Handles the launch of required actions to animate changes to previous state.
        /// </summary>
        /// <param name="prevHandState">Previous hand state</param>
        /// <param name="newHandState">New hand state</param>
        public void AddAnimationsToPreviosState(ReplayerHandState prevHandState, ReplayerHandState newHandState)
        {
            // newHandState is dereferenced without a null check, unlike prevHandState.
            if (prevHandState != null && newHandState.Street < prevHandState.Street)
            {
                //do street cards animation to the right back to the deck
                BoardCards = prevHandState.BoardCards.ToList();
                _streetCardsBackAnimatedEvent?.Invoke(prevHandState.Street);
            }
        }

        #endregion

        #region Size-related events

        /// <summary>
        /// Fires when replayer size should be changed.
        /// </summary>
        public void OnReplayerSizeChanged()
        {
            var size = ReplayerSize;
            // Seats are arranged before the profile check, so they are laid out even when no
            // profile is set yet.
            Seats?.ForEach(x => x?.Arrange(size, ReplayerProfile, TableSize));

            if (this.ReplayerProfile == null) return;

            // Profile values are fractions of the replayer size. For example, BoardCardWidth 0.05
            // at a width of 800 gives a 40-wide card, and the points are scaled by width and
            // height separately.
            BoardCardWidth = ReplayerProfile.BoardCardWidth * size.Width;
            BoardCardsStartPoint = ReplayerProfile.BoardTopLeftCorner.Scale(size.Width, size.Height);
            PotStartPoint = ReplayerProfile.PotTopLeftCorner.Scale(size.Width, size.Height);
            PotChipsStartPoint = ReplayerProfile.PotChipsStartPoint.Scale(size.Width, size.Height);
            ChipWidth = size.Width * ReplayerProfile.ChipWidth;
            ColorMarkerWidth = size.Width * ReplayerProfile.ColorMarkerWidth;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Fires when every Nth second of autoplay gets auto actions activated.
        /// </summary>
        private void autoActionTimer_Tick(object sender, EventArgs e)
        {
            // Ticks that arrive after Stop are ignored through the flag.
            if (IsAutoPlaying)
            {
                if (NextActionCommand.CanExecute(null))
                {
                    NextActionCommand.Execute(null);
                }
                else
                {
                    // At the last state autoplay stops itself. IsAutoPlaying raises no change
                    // notification, so the command states are requeried explicitly to re-enable
                    // Play and Restart.
                    StopCommand.Execute(null);
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        #region ICommand UI toggle handlers

        private bool AllowNextAction()
        {
            // The last valid index is Count - 1, so the next state exists only when the current
            // index is below it.
            return CurrentHandStateIndex < HandStates.Count - 1;
        }

        private bool AllowPreviousAction()
        {
            return CurrentHandStateIndex > 0;
        }

        /// <summary>
        /// Allows player command.
        /// </summary>
        /// <returns>True - if the command activation is allowed.</returns>
        private bool AllowActivatePlay()
        {
            // Play is refused at the last state, because autoplay there would stop on the first
            // tick.
            return (!IsAutoPlaying && (CurrentHandStateIndex < HandStates.Count - 1));
        }

        /// <summary>
        /// Allows stop command.
        /// </summary>
        /// <returns>True - if the command activation is allowed.</returns>
        private bool AllowModifyAutoplay()
        {
            return IsAutoPlaying;
        }


        /// <summary>
        /// Allows restart command.
        /// </summary>
        /// <returns>True - if the command activation is allowed.</returns>
        private bool AllowRestart()
        {
            // Restart is blocked during autoplay; otherwise the timer would keep advancing from
            // the start.
            return !IsAutoPlaying && CurrentHandStateIndex > 0;
        }

        #endregion

        #endregion
    }
}
