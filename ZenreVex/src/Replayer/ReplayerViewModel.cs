/*
 * Steps through a list of parsed hands, wrapping the current one in a ReplayerHandViewModel. Every
 * assignment of a new instance to CurrentHand notifies CurrentHandChanged subscribers, rebuilds
 * Title and logs the hand history. The show-cards toggles and profile switching save replayer
 * config and then rebuild the current hand; the toggles also restore its step. SetHand swaps in
 * one pasted hand history and clears the list, which disables next and previous navigation.
 * OnReplayerClosed stops autoplay before the window goes away.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Common;
using ZenreVex.Config;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.PopupHudEditor;

using Gurock.SmartInspect;

namespace ZenreVex.Replayer
{
    public class ReplayerViewModel : ObservableObject
    {
        public List<Hand> Hands;
        private readonly string supportURL;
        /// <summary>
        /// Position in Hands; the next and previous commands are created with CanGoToNextHand and
        /// CanGoToPreviousHand as their checks.
        /// </summary>
        public int CurrentHandIndex;
        /// <summary>
        /// Starts as a no-op delegate, so the setter can call Invoke without a null check when
        /// nobody has subscribed.
        /// </summary>
        private Action<ReplayerHandViewModel> currentHandChanged = _ => { };

        public event Action<ReplayerHandViewModel> CurrentHandChanged
        {
            add { currentHandChanged += value; }
            remove { currentHandChanged -= value; }
        }

        private List<ReplayerProfile> availableProfiles;
        public List<ReplayerProfile> AvailableProfiles { get { return availableProfiles; } set { availableProfiles = value; } }

        private RectViewModel bounds;
        public RectViewModel Bounds
        {
            get { return bounds; }
            set
            {
                bounds = value;
                RaisePropertyChanged("Bounds");
            }
        }

        private ReplayerHandViewModel currentHand;
        public ReplayerHandViewModel CurrentHand
        {
            get { return currentHand; }
            set
            {
                // Navigation, profile switching and replaying always assign a new instance, so
                // they pass this check.
                if (currentHand == value)
                    return;

                currentHand = value;

                currentHandChanged.Invoke(value);
                // If the blinds are shown as 0.5 and 1 and the table is Alpha, this gives 0.5/1 -
                // Alpha - and then the date. A blank table name yields null, which formats as
                // empty, giving 0.5/1 - and the date.
                Title = string.Format("{0}/{1}{2} - {3}", value.Hand.SBAmount.RoundDeviation(), value.Hand.BBAmount.RoundDeviation(), string.IsNullOrWhiteSpace(value.Hand.TableName) ? null : $" - {value.Hand.TableName}", value.Hand.DatePlayed);
                RaisePropertyChanged("CurrentHand");

                LogSessions.Replayer.LogMessage("CurrentHand changed. CurrentHand=\n" + CurrentHand?.Hand?.HH);
                if (currentHand == null)
                    LogSessions.Replayer.LogError("CurrentHand becomes null");
            }
        }

        private bool showHerosCards;
        public bool ShowHerosCards
        {
            get { return showHerosCards; }
            set
            {
                // An unchanged value skips the config save and the rebuild of the hand.
                if (showHerosCards == value)
                    return;

                showHerosCards = value;
                // The constructor reads this setting back, so later replayers start with it.
                ConfigReplayer.I.ShowHerosCards = value;
                ConfigReplayer.I.Save();

                // Rebuilds the current hand at its current step, after the setting is saved.
                ReplayCurrentHand();
                RaisePropertyChanged(nameof(ShowHerosCards));
            }
        }

        private bool showOpponentsCards;
        public bool ShowOpponentsCards
        {
            get { return showOpponentsCards; }
            set
            {
                if (showOpponentsCards == value)
                    return;

                showOpponentsCards = value;
                ConfigReplayer.I.ShowOpponentsCards = value;
                ConfigReplayer.I.Save();

                ReplayCurrentHand();
                RaisePropertyChanged(nameof(ShowOpponentsCards));
            }
        }

        private string title;
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                RaisePropertyChanged("Title");
            }
        }

        public ReplayerProfile CurrentReplayerProfile { get; set; }

        /// <summary>
        /// Replays the hands of the list, starting with the one at currentHandIndex.
        /// </summary>
        public ReplayerViewModel(List<Hand> hands, int currentHandIndex)
        {
            // Fields are set directly to bypass the setters, which would save config and replay
            // during construction.
            showHerosCards = ConfigReplayer.I.ShowHerosCards;
            showOpponentsCards = ConfigReplayer.I.ShowOpponentsCards;
            var profilesProvider = Workflow.Get<ReplayerProfilesProvider>();
            AvailableProfiles = profilesProvider.Profiles;
            // Hands must be non-empty and the index in range, or this indexing throws.
            CurrentReplayerProfile = profilesProvider.GetProfile(hands[currentHandIndex].Room);

            Hands = hands;
            CurrentHandIndex = currentHandIndex;
            InitCommands();
            CurrentHand = new ReplayerHandViewModel(hands[currentHandIndex], supportURL);
        }

        public void OnReplayerClosed()
        {
            // Stops only when StopCommand allows it, so closing a hand that is not autoplaying
            // does nothing.
            if (CurrentHand != null && CurrentHand.StopCommand.CanExecute(null))
                CurrentHand.StopCommand.Execute(null);
        }

        private void InitCommands()
        {
            ShowNextHandCommand = new RelayCommand(NextHand, CanGoToNextHand);
            ShowPreviousHandCommand = new RelayCommand(PreviousHand, CanGoToPreviousHand);
            // The current profile cannot be chosen again.
            SwitchProfileCommand = new RelayCommand<ReplayerProfile>(SwitchProfile, (profile) => profile != CurrentReplayerProfile);
        }

        public RelayCommand<ReplayerProfile> SwitchProfileCommand { get; set; }
        public ICommand ShowNextHandCommand { get; set; }
        public ICommand ShowPreviousHandCommand { get; set; }
        /// <summary>
        /// Creates a new RelayCommand on every read.
        /// </summary>
        public ICommand SetHandCommand => new RelayCommand(SetHand);

        private void SetHand()
        {
            // The dialog opens with the hand history that was last saved.
            var handHistory = new DialogService().ShowDialog<string>(
                new HandHistoryDialogViewModel() { HandHistory = ConfigPopupHudEditor.I.PreviewedHandHistory },
                new OkCancelDialogView(new HandHistoryDialogView()));

            // A cancelled dialog gives null and leaves the saved preview history as it is. A blank
            // one, which the user cleared, clears the saved history and leaves the current hand
            // unchanged.
            if (handHistory == null)
                return;
            if (string.IsNullOrWhiteSpace(handHistory))
            {
                ConfigPopupHudEditor.I.PreviewedHandHistory = handHistory;
                ConfigPopupHudEditor.I.Save();
                return;
            }

            LogSessions.Replayer.LogMessage("Switching to CUSTOM HH \n" + handHistory);

            var hand = Hand.FromHandHistory(handHistory);

            // An unparsable history returns here, before the text is saved, so the saved preview
            // is left as it was.
            if (hand == null)
                return;

            // Clearing Hands makes CanGoToNextHand and CanGoToPreviousHand false, so a pasted hand
            // is not mixed with list navigation.
            Hands = null;
            // The ?. gives null when no hero player is configured.
            CurrentHand = new ReplayerHandViewModel(hand, hand.HeroPlayerByConfig?.Nickname);

            // Saved only after a successful parse, so the next dialog opens with this text.
            ConfigPopupHudEditor.I.PreviewedHandHistory = handHistory;
            ConfigPopupHudEditor.I.Save();
        }

        private void PreviousHand()
        {
            LogSessions.UserActions.LogMessage("Replayer: Show previous hand");

            // Changes the index before reading Hands, so this relies on CanGoToPreviousHand having
            // allowed the move.
            CurrentHandIndex--;
            CurrentHand = new ReplayerHandViewModel(Hands[CurrentHandIndex], supportURL);
        }

        private void NextHand()
        {
            LogSessions.UserActions.LogMessage("Replayer: Show next hand");

            CurrentHandIndex++;
            CurrentHand = new ReplayerHandViewModel(Hands[CurrentHandIndex], supportURL);
        }

        private void SwitchProfile(ReplayerProfile profile)
        {
            // Repeats the command's check, so direct calls skip an unchanged profile too.
            if (CurrentReplayerProfile == profile)
                return;

            LogSessions.UserActions.LogMessage("Replayer: Switch profile. profile.RootDir = " + profile.RootDir);
            CurrentReplayerProfile = profile;
            // The choice is stored against the current hand's room.
            ConfigReplayer.I.ReplayersForRooms.AddOrSet(CurrentHand.Hand.Room, profile.RootDir);
            ConfigReplayer.I.Save();

            // Uses a new instance because the setter ignores the same one.
            CurrentHand = new ReplayerHandViewModel(CurrentHand.Hand, supportURL);
        }

        private void ReplayCurrentHand()
        {
            if (CurrentHand == null)
                return;

            // Taken before the rebuild, while it still describes the old instance.
            var index = CurrentHand.CurrentHandStateIndex;

            // Stops autoplay on the old instance before that instance is replaced.
            if (CurrentHand.IsAutoPlaying)
                CurrentHand.StopCommand.Execute(null);

            CurrentHand = new ReplayerHandViewModel(CurrentHand.Hand, supportURL);

            // Uses the old step index on the new instance, which is built from the same Hand.
            CurrentHand.SetHandState(CurrentHand.HandStates[index], false);
            CurrentHand.CurrentHandStateIndex = index;
            CurrentHand.OnReplayerSizeChanged();
        }

        private bool CanGoToNextHand()
        {
            // With 3 hands, index 1 returns true and index 2 returns false; null Hands, set after
            // a pasted history, returns false.
            return Hands != null && CurrentHandIndex < Hands.Count - 1;
        }

        private bool CanGoToPreviousHand()
        {
            return Hands != null && CurrentHandIndex > 0;
        }
    }
}
