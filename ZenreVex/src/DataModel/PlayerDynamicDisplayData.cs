using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// What one player did so far in the hand being played, as far as it decides which stats are
    /// shown for him.
    /// </summary>
    public class PlayerDynamicDisplayData
    {
        public NicknameRoom Player;

        public bool IsFolded;

        /// <summary>
        /// The ids of the display filters that the player hit in the hand so far.
        /// </summary>
        public List<int> HitedDisplayFiltersIds = new List<int>();

        public bool OpenRaisedPreflop;
        public bool CalledOpenRaisePreflop;
        public bool Did3betPreflop;
        public bool Called3betPreflop;

        /// <summary>
        /// The player saw the flop with one opponent.
        /// </summary>
        public bool IsHeadsUpOnFlop;

        public Streets CurrentStreet;

        /// <summary>
        /// The players who have not folded.
        /// </summary>
        public int PlayersLeftCount;

        /// <summary>
        /// The effective stack on the first action of the hand, in big blinds and in M; null
        /// while nobody acted.
        /// </summary>
        public double? EffStackOnFirstActionInBB;
        public double? EffStackOnFirstActionInM;

        /// <summary>
        /// The same among the players who put money in voluntarily; null while none did.
        /// </summary>
        public double? EffStackOnFirstActionAmongVpipedInBB;
        public double? EffStackOnFirstActionAmongVpipedInM;
    }
}
