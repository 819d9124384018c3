/*
 * Holds one grid row for a named player in a hand, copying his net result and that result plus
 * AllInEvDiff when built. The grid replays Hand, and the sorters order rows by NetWon, EvNetWon or
 * Hand.DatePlayed. Each setter changes only its own field and recomputes nothing.
 */
using ZenreVex.ParseAndProcess;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    public class HandInTabsData
    {
        private ZenreVex.ParseAndProcess.Hand _hand;
        private double _netWon;
        private double _evNetWon;
        private string _heroname;

        /// <summary>
        /// The hand's row for the player named: his result and his result corrected by all-in
        /// equity.
        /// </summary>
        public HandInTabsData(ZenreVex.ParseAndProcess.Hand hand, string heroname)
        {
            // The result of GetPlayer is used directly, so the hand must contain a player of this
            // name.
            var player = hand.GetPlayer(heroname);
            _hand = hand;
            _heroname = heroname;
            _netWon = player.AmountWonInHand;
            // Example: 50 won with an AllInEvDiff of -20 gives NetWon 50 and EvNetWon 30.
            _evNetWon = player.AmountWonInHand + player.AllInEvDiff;
        }

        public ZenreVex.ParseAndProcess.Hand Hand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _hand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _hand = value; }
        }

        public double NetWon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _netWon; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _netWon = value; }
        }

        public double EvNetWon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _evNetWon; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _evNetWon = value; }
        }

        public string Heroname
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _heroname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _heroname = value; }
        }
    }
}
