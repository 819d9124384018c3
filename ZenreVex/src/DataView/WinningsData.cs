/*
 * Accumulates the results of a group of hands: amount won and all-in EV in money or chips, the
 * same two in big blinds, and a hand count, from which win rates per 100 hands are derived.
 * Add(ReportHandData) folds in a single hand and Add(WinningsData) merges another accumulator;
 * both change and return this instance so calls can be chained. The constructor sets AmountUnits
 * from the tourney flag, and merging refuses accumulators whose units differ.
 */
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using CurrencyExtensions = ZenreVex.Common.CurrencyExtensions;

namespace ZenreVex.DataView
{
    /// <summary>
    /// used for counting winnings(bb, won amount, rake, etc)
    /// </summary>
    public class WinningsData
    {
        /// <summary>
        /// USD for cash, TC for mtts, sng
        /// </summary>
        public double AmountWon { get; set; }

        /// <summary>
        /// USD for cash, TC for mtts, sng
        /// </summary>
        public double AllinEv { get; set; }

        public double AmountWonInBB { get; set; }
        public double AllInEvInBB { get; set; }
        public int HandsCount { get; set; }

        /// <summary>
        /// Amount units in which was calculated AmountWon, TotalRake...etc
        /// </summary>
        public AmountUnits AmountUnits { get; set; }
        
        public double WinRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A zero or negative hand count returns 0 instead of dividing by it. Example: 12.5
                // bb over 250 hands gives 12.5 * 100 / 250 = 5, then passed through Rounded(1).
                if (HandsCount <= 0) return 0;

                return (AmountWonInBB * 100 / HandsCount).Rounded(1);
            }
        }

        public double EvWinRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (HandsCount <= 0) return 0;

                // Uses the same formula as WinRate, applied to the all-in EV total in big blinds.
                return (AllInEvInBB * 100 / HandsCount).Rounded(1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WinningsData(bool isTourney)
        {
            // Tournament totals are counted in chips; cash totals take the unit of the configured
            // main currency through ToAmountUnits.
            this.AmountUnits = isTourney
                ? AmountUnits.Chip
                : CurrencyExtensions.ToAmountUnits(ConfigCurrencies.I.MainCurrency);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WinningsData Add(ReportHandData reportHandData)
        {
            // Tournament amounts are added unchanged; cash amounts are converted with
            // InMainCurrency and the result is divided by 100 before adding, so a converted value
            // of 250 adds 2.5.
            AmountWon += reportHandData.IsTourney ? reportHandData.AmountWon : CurrencyExtensions.InMainCurrency(reportHandData.AmountWon, reportHandData.Currency) / 100d;
            // EV is the amount won plus the hand's AllInEvDiff, converted and scaled the same way
            // as AmountWon, so the two totals stay directly comparable.
            AllinEv += reportHandData.IsTourney ? reportHandData.AmountWon + reportHandData.AllInEvDiff : CurrencyExtensions.InMainCurrency(reportHandData.AmountWon + reportHandData.AllInEvDiff, reportHandData.Currency) / 100d;
            // Big-blind figures divide the raw amount by the hand's own BBAmount with no currency
            // conversion; the double cast makes this floating-point division, so 300 won at a
            // BBAmount of 50 adds 6.
            AmountWonInBB += (double)reportHandData.AmountWon / reportHandData.BBAmount;
            AllInEvInBB += (double)(reportHandData.AmountWon + reportHandData.AllInEvDiff) / reportHandData.BBAmount;
            HandsCount++;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WinningsData Add(WinningsData data)
        {
            // Adding totals kept in different units would mix chips and money, so this throws
            // before any field is changed.
            if (data.AmountUnits != this.AmountUnits)
            {
                throw new System.InvalidOperationException("Trying to combine WinningsData with different AmountUnits");
            }

            this.AmountWon += data.AmountWon;
            this.AllinEv += data.AllinEv;
            this.AmountWonInBB += data.AmountWonInBB;
            this.AllInEvInBB += data.AllInEvInBB;
            this.HandsCount += data.HandsCount;

            return this;
        }
    }
}
