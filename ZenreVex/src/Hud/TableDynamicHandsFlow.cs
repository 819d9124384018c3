using ZenreVex.ParseAndProcess;

namespace ZenreVex.Hud
{
    /// <summary>
    /// The hands that side software messages built on one table, as they follow each other: the
    /// hand being played, whether the hero folded in it, and the last hand received.
    /// </summary>
    public class TableDynamicHandsFlow
    {
        private Hand _lastHand;

        public long СurrentGamenumber;

        /// <summary>
        /// The hero folded in the hand being played.
        /// </summary>
        public bool IsHerosFoldHappened;

        public void OnDynamicHandReceived(Hand hand)
        {
            if (hand.GameNumber != СurrentGamenumber)
            {
                СurrentGamenumber = hand.GameNumber;
                IsHerosFoldHappened = false;
            }

            if (hand.HeroPlayer?.IsFolded == true)
                IsHerosFoldHappened = true;

            _lastHand = hand;
        }

        /// <summary>
        /// Null until a hand is received.
        /// </summary>
        public Hand GetLastHand()
        {
            return _lastHand;
        }
    }
}
