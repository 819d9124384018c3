using ZenreVex.Poker;

namespace ZenreVex.Properties
{
    /// <summary>
    /// Poker texts shown to the user. Default is the instance that resource converters look texts
    /// up on.
    /// </summary>
    public class Poker
    {
        /// <summary>
        /// The one shared instance. Every text is static, so it holds no state of its own.
        /// </summary>
        public static readonly Poker Default = new Poker();

        /// <summary>
        /// The title of what a player faced preflop, e.g. "Raise and one call".
        /// </summary>
        public static string GetPFLTitleFacingString(PreflopActionFacing facing)
        {
            switch (facing)
            {
                case PreflopActionFacing.Unopened: return "Unopened";
                case PreflopActionFacing.OneLimper: return "One limper";
                case PreflopActionFacing.TwoOrMoreLimpers: return "Two or more limpers";
                // BB stands for the big blind, the same short form that the win rate texts use.
                case PreflopActionFacing.AllFoldedToBB: return "All folded to BB";
                // Reuses the BlindPostersOutOfQueue property, so the title and that label always
                // match.
                case PreflopActionFacing.BlindPostersOutOfQueue: return BlindPostersOutOfQueue;
                case PreflopActionFacing.OneRaise: return "One raise";
                case PreflopActionFacing.RaiseAndOneCall: return "Raise and one call";
                case PreflopActionFacing.RaiseAndTwoOrMoreCalls: return "Raise and two or more calls";
                case PreflopActionFacing.TwoRaises: return "Two raises";
                default: return "Other";
            }
        }

        public static string UnknownBuyin => "Unknown buy-in";
        public static string Board => "Board";
        /// <summary>
        /// The two arrows are the step buttons' captions. ReplayerStop repeats MainWindow's Stop
        /// text and does not share it.
        /// </summary>
        public static string ReplayerPreviousAction => "◀";
        public static string ReplayerNextAction => "▶";
        public static string ReplayerPlay => "Play";
        public static string ReplayerStop => "Stop";
        public static string ReplayerRestart => "Restart";
        public static string ReplayerPreviousHand => "Previous hand";
        public static string ReplayerNextHand => "Next hand";
        public static string ReplayerSetHand => "Set hand";
        public static string ReplayerShowHerosCards => "Hero's cards";
        public static string ReplayerShowOpponentsCards => "Opponents' cards";
        public static string ReplayerSkin => "Skin";
        public static string Opportunities => "Opportunities";
        public static string Rooms => "Rooms";
        public static string Positions => "Positions";
        public static string PositionsFullRing => "Positions (full ring)";
        public static string NumberOfTables => "Number of tables";
        public static string Results => "Results";
        /// <summary>
        /// NumberOfFishes and FishCount carry similar wording and are separate properties.
        /// </summary>
        public static string NumberOfFishes => "Number of fish";
        public static string Stacksizes => "Stack sizes";
        public static string Graphs => "Graphs";
        public static string BigBlindSize => "Big blind size";
        public static string BuyIns => "Buy-ins";
        public static string LastTournaments => "Last tournaments";
        public static string Position => "Position";
        public static string Room => "Room";
        public static string Players => "Players";
        public static string Cash => "Cash";
        public static string Tournaments => "Tournaments";
        public static string MinHands => "Min. hands";
        public static string MinVpip => "Min. VPIP";
        public static string MaxVpip => "Max. VPIP";
        public static string SearchPlayer => "Search player";
        public static string Refresh => "Refresh";
        public static string GameType => "Game type";
        public static string Stacksize => "Stack size";
        public static string BuyIn => "Buy-in";
        public static string TournamentType => "Tournament type";
        public static string Player => "Player";
        public static string Date => "Date";
        public static string NetWon => "Net won";
        public static string EvNetWon => "EV net won";
        public static string FishCount => "Fish count";
        public static string PlayersInHand => "Players in hand";
        public static string TableSize => "Table size";
        public static string DistanceToFish => "Distance to fish";
        public static string FishVpip => "Fish VPIP";
        /// <summary>
        /// The session length is counted in minutes, as the label says.
        /// </summary>
        public static string CurrentSessionLengthMinutes => "Session length, minutes";
        /// <summary>
        /// IsZoom through IsOmaha label yes/no game flags and are shown bare, with no question.
        /// </summary>
        public static string IsZoom => "Zoom";
        public static string IsCap => "Cap";
        public static string IsLimit => "Limit";
        public static string IsPotLimit => "Pot limit";
        public static string IsNoLimit => "No limit";
        public static string IsHoldem => "Hold'em";
        public static string IsOmaha => "Omaha";
        public static string Rebuys => "Rebuys";
        public static string WentToShowdown => "Went to showdown";
        public static string BlindPostersOutOfQueue => "Blinds posted out of turn";
        public static string WonHand => "Won hand";
        public static string IsInPositionFlop => "In position on the flop";
        public static string IsOutOfPositionOnFlop => "Out of position on the flop";
        /// <summary>
        /// Lower case, because it is put after another word.
        /// </summary>
        public static string FirstRaiserPositionLower => "first raiser's position";
        /// <summary>
        /// The starting stack in big blinds. PopupHudEditor.InitialStacksize has the same text.
        /// </summary>
        public static string InitialTrnyStacksizeInBb => "Starting stack, BB";
        public static string TotalPlayerInTrny => "Players in tournament";
        public static string HasBounty => "Bounty";
        public static string Preflop => "Preflop";
        public static string Flop => "Flop";
        public static string Turn => "Turn";
        public static string River => "River";
        public static string PreflopFacing => "Preflop facing";
        public static string Bet => "Bet";
        public static string Check => "Check";
        public static string Call => "Call";
        public static string Raise => "Raise";
        public static string Fold => "Fold";
    }
}
