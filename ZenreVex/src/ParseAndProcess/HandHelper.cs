/*
 * Builds a new copy of a hand, cut back to an earlier point, from its hand history. Each method
 * re-reads hand.HH into an unprocessed Hand, strips street data and actions after the wanted
 * point, then calls Process with the given IRegHelper or with the shared default.
 */
namespace ZenreVex.ParseAndProcess
{
    using Common;
    using Database;
    using global::Common;
    using ZenreVex.Poker;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class HandHelper
    {
        /// <summary>
        /// Default for every method when no IRegHelper is passed; fetched once from Workflow in the
        /// static constructor.
        /// </summary>
        private static readonly IRegHelper _iRegHelper;

        /// <summary>
        /// Returns hand which processed ONLY until index = lastActionIndex
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Hand GetPartialHandProcessed(Hand hand, int lastActionIndex, Streets lastStreet, IRegHelper iRegHelper = null)
        {
            Hand newHand;

            newHand = Hand.FromHandHistoryUnprocessed(hand.HH);

            // -1 removes every street's data; a value below -1 matches neither branch, so the
            // whole hand is processed.
            if (lastActionIndex == -1)
            {
                newHand.RemoveAllStreetDatas();
            } else if (lastActionIndex >= 0)
            {
                newHand.RemoveAllStreetDatasUntil(lastStreet);

                // The index counts across GetAllActions of the already trimmed hand, so it must be
                // in range there or ElementAt throws.
                newHand.RemoveActionUntil(newHand.GetAllActions().ElementAt(lastActionIndex));
            }

            newHand.Process(iRegHelper == null ? _iRegHelper : iRegHelper);
            return newHand;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Hand GetPartialHandAfterDeal(Hand hand, Streets lastStreet, IRegHelper iRegHelper = null)
        {
            var newHand = Hand.FromHandHistoryUnprocessed(hand.HH);

            newHand.RemoveAllStreetDatasUntil(lastStreet);
            newHand.GetStreetData(lastStreet).Actions.Clear();

            newHand.Process(iRegHelper == null ? _iRegHelper : iRegHelper);
            return newHand;
        }

        /// <summary>
        /// Returns hand which partial equals hand but in initial state
        /// </summary>
        /// <returns>Hand</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Hand GetHandInInitialStateProcessed(Hand hand, IRegHelper iRegHelper = null)
        {
            var newHand = Hand.FromHandHistoryUnprocessed(hand.HH);
            newHand.RemoveAllStreetDatas();
            newHand.IsPartial = true;
            newHand.IsInInitialState = true;

            newHand.Process(iRegHelper == null ? _iRegHelper : iRegHelper);
            return newHand;
        }
        
        static HandHelper()
        {
            _iRegHelper = Workflow.Get<IRegHelper>();
        }
    }
}
