/*
 * Accumulates one win-graph point: hand count, winnings in main currency and in big blinds split
 * by showdown, all-in EV, and time spans. Adding a ReportHandData folds in one hand. Adding or
 * subtracting two vectors combines or differences whole intervals, and subtraction also rescales
 * the hand count by the remaining share of Period. The unit helpers and MaxAmount/MinAmount read
 * the stored main-currency or big-blind values, converting from ConfigCurrencies.I.MainCurrency
 * for currency units, and give chart bounds from the series the WinGraphOptions enable.
 */
using System;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataView;

namespace ZenreVex.DataModel
{
    public struct WinGraphVector : IEquatable<WinGraphVector>
    {
        /// <summary>
        /// Period and TimePlayed are combined only by the vector-to-vector operators.
        /// </summary>
        public TimeSpan Period;
        public int      HandsCount;
        /// <summary>
        /// Money fields are in the main currency, since each hand is converted with InMainCurrency
        /// before being added; the InBB fields hold the same figures in big blinds.
        /// </summary>
        public double   AmountWon;
        public double   AmountWonAtSD;
        public double   AmountWonWithoutSD;
        public double   AllinEV;
        public double   AmountWonInBB;
        public double   AmountWonAtSDInBB;
        public double   AmountWonWithoutSDInBB;
        public double   AllinEVInBB;
        public TimeSpan TimePlayed;

        public override string ToString()
        {
            return $"{this.HandsCount}; {this.AmountWon};";
        }

        public static WinGraphVector operator +(WinGraphVector vector, ReportHandData data)
        {
            double          inEuro;
            double          inBB;
            WinGraphVector? result;

            inEuro = data.AmountWon.InMainCurrency(data.Currency);
            // The big-blind value is the raw amount divided by the hand's BBAmount: winning 50 at
            // a big blind of 2 adds 25 BB.
            inBB   = (double)data.AmountWon / data.BBAmount;
            // All-in EV adds the hand's AllInEvDiff to its actual result, so 50 won with a diff of
            // -10 moves the EV series by 40.
            result = new WinGraphVector
            {
                HandsCount           = vector.HandsCount + 1,
                AmountWon            = vector.AmountWon + inEuro,
                AmountWonInBB        = vector.AmountWonInBB + inBB,
                AllinEV              = vector.AllinEV + inEuro + data.AllInEvDiff.InMainCurrency(data.Currency),
                AllinEVInBB          = vector.AllinEVInBB + inBB + (double)data.AllInEvDiff / data.BBAmount
            };

            WinGraphVector ret = result.Value;

            // Each hand goes to exactly one of the showdown or no-showdown series, chosen by
            // WentToSd.
            if (data.WentToSd)
            {
                ret.AmountWonAtSD += inEuro;
                ret.AmountWonAtSDInBB += inBB;
            }
            else
            {
                ret.AmountWonWithoutSD += inEuro;
                ret.AmountWonWithoutSDInBB += inBB;
            }

            return ret;
        }

        /// <summary>
        /// Every field, the periods included, is summed component by component.
        /// </summary>
        public static WinGraphVector operator +(WinGraphVector vector1, WinGraphVector vector2)
        {
            WinGraphVector result = new WinGraphVector();

            result.Period = vector1.Period + vector2.Period;
            result.HandsCount = vector1.HandsCount + vector2.HandsCount;
            result.AmountWon = vector1.AmountWon + vector2.AmountWon;
            result.AmountWonAtSD = vector1.AmountWonAtSD + vector2.AmountWonAtSD;
            result.AmountWonWithoutSD = vector1.AmountWonWithoutSD + vector2.AmountWonWithoutSD;
            result.AllinEV = vector1.AllinEV + vector2.AllinEV;
            result.AmountWonInBB = vector1.AmountWonInBB + vector2.AmountWonInBB;
            result.AmountWonAtSDInBB = vector1.AmountWonAtSDInBB + vector2.AmountWonAtSDInBB;
            result.AmountWonWithoutSDInBB = vector1.AmountWonWithoutSDInBB + vector2.AmountWonWithoutSDInBB;
            result.AllinEVInBB = vector1.AllinEVInBB + vector2.AllinEVInBB;
            result.TimePlayed = vector1.TimePlayed + vector2.TimePlayed;

            return result;
        }

        public static WinGraphVector operator -(WinGraphVector vector1, WinGraphVector vector2)
        {
            WinGraphVector result = new WinGraphVector();

            result.AmountWonInBB = vector1.AmountWonInBB - vector2.AmountWonInBB;
            result.AmountWonAtSDInBB = vector1.AmountWonAtSDInBB - vector2.AmountWonAtSDInBB;
            result.AmountWonWithoutSDInBB = vector1.AmountWonWithoutSDInBB - vector2.AmountWonWithoutSDInBB;
            result.AllinEVInBB = vector1.AllinEVInBB - vector2.AllinEVInBB;
            result.TimePlayed = vector1.TimePlayed - vector2.TimePlayed;

            // This guard keeps Period from going negative; the amount fields may still turn
            // negative.
            if (vector1.Period < vector2.Period)
                throw new InvalidOperationException($"{nameof(WinGraphVector)} can't has negative {nameof(Period)}");

            result.Period = vector1.Period - vector2.Period;
            // Hands are not stored per unit of time, so they are scaled by the share of vector1's
            // Period that remains: 100 hands over 10 h minus a 4 h vector gives round(100 × 6/10)
            // = 60, and a single hand stays 1.
            result.HandsCount = vector1.HandsCount == 1 ? 1 : (int)Math.Round(vector1.HandsCount * (vector1.Period - vector2.Period).Divide(vector1.Period));
            result.AmountWon = vector1.AmountWon - vector2.AmountWon;
            result.AmountWonAtSD = vector1.AmountWonAtSD - vector2.AmountWonAtSD;
            result.AmountWonWithoutSD = vector1.AmountWonWithoutSD - vector2.AmountWonWithoutSD;
            result.AllinEV = vector1.AllinEV - vector2.AllinEV;

            return result;
        }

        /// <summary>
        /// Compares every field exactly, doubles included, so values that differ only by rounding
        /// are unequal.
        /// </summary>
        public bool Equals(WinGraphVector other)
        {
            return Period.Equals(other.Period) && HandsCount == other.HandsCount && AmountWon == other.AmountWon && AmountWonAtSD == other.AmountWonAtSD
                && AmountWonWithoutSD == other.AmountWonWithoutSD && AllinEV == other.AllinEV && AmountWonInBB == other.AmountWonInBB && AmountWonAtSDInBB == other.AmountWonAtSDInBB
                && AmountWonWithoutSDInBB == other.AmountWonWithoutSDInBB && AllinEVInBB == other.AllinEVInBB && TimePlayed.Equals(other.TimePlayed);
        }

        public double AmountWonInUnits(AmountUnits units)
        {
            // Chip returns the stored main-currency amount unconverted and BigBlind the big-blind
            // total; any other unit is converted from the main currency to units.ToCurrency().
            if (units == AmountUnits.Chip)
                return this.AmountWon;
            else if (units == AmountUnits.BigBlind)
                return this.AmountWonInBB;
            else
                return this.AmountWon.ConvertCurrencies(ConfigCurrencies.I.MainCurrency, units.ToCurrency());
        }

        public double AllInEvInUnits(AmountUnits units)
        {
            // Same unit rules as AmountWonInUnits, applied to the all-in EV totals.
            if (units == AmountUnits.Chip)
                return this.AllinEV;
            else if (units == AmountUnits.BigBlind)
                return this.AllinEVInBB;
            else
                return this.AllinEV.ConvertCurrencies(ConfigCurrencies.I.MainCurrency, units.ToCurrency());
        }

        public static double ToUnits(double value, AmountUnits units)
        {
            // Only Chip passes the value through; every other unit, BigBlind included, goes
            // through currency conversion.
            if (units == AmountUnits.Chip)
                return value;
            else
                return value.ConvertCurrencies(ConfigCurrencies.I.MainCurrency, units.ToCurrency());
        }

        public double MaxAmount(WinGraphOptions options)
        {
            // Chip and BigBlind both read the big-blind fields here, unlike AmountWonInUnits,
            // where Chip reads the main-currency amount.
            if (options.AmountUnits == AmountUnits.BigBlind || options.AmountUnits == AmountUnits.Chip)
            {
                // Hidden series become double.MinValue, so they can never be the maximum.
                return ComparisonHelper.Max(new[]
                {
                    options.IsNetWonShown      ? AmountWonInBB         : double.MinValue,
                    options.IsWonAtSdShown     ? AmountWonAtSDInBB     : double.MinValue,
                    options.IsWonWithoutSdShown? AmountWonWithoutSDInBB: double.MinValue,
                    options.IsAllinEvShown     ? AllinEVInBB           : double.MinValue
                });
            }
            else
            {
                // The maximum is picked in the main currency and then converted once to the
                // display currency.
                return ComparisonHelper.Max(new[]
                {
                    options.IsNetWonShown      ? AmountWon         : double.MinValue,
                    options.IsWonAtSdShown     ? AmountWonAtSD     : double.MinValue,
                    options.IsWonWithoutSdShown? AmountWonWithoutSD: double.MinValue,
                    options.IsAllinEvShown     ? AllinEV           : double.MinValue
                }).ConvertCurrencies(ConfigCurrencies.I.MainCurrency, options.AmountUnits.ToCurrency());
            }
        }

        public double MinAmount(WinGraphOptions options)
        {
            if (options.AmountUnits == AmountUnits.BigBlind || options.AmountUnits == AmountUnits.Chip)
            {
                // Hidden series become double.MaxValue, so they can never be the minimum.
                return ComparisonHelper.Min(new[]
                {
                    options.IsNetWonShown      ? AmountWonInBB         : double.MaxValue,
                    options.IsWonAtSdShown     ? AmountWonAtSDInBB     : double.MaxValue,
                    options.IsWonWithoutSdShown? AmountWonWithoutSDInBB: double.MaxValue,
                    options.IsAllinEvShown     ? AllinEVInBB           : double.MaxValue
                });
            }
            else
            {
                var min = ComparisonHelper.Min(new[]
                {
                    options.IsNetWonShown      ? AmountWon             : double.MaxValue,
                    options.IsWonAtSdShown     ? AmountWonAtSD         : double.MaxValue,
                    options.IsWonWithoutSdShown? AmountWonWithoutSD    : double.MaxValue,
                    options.IsAllinEvShown     ? AllinEV               : double.MaxValue
                });

                // As in MaxAmount, conversion happens once, after the minimum is picked.
                return min.ConvertCurrencies(ConfigCurrencies.I.MainCurrency, options.AmountUnits.ToCurrency());
            }
        }
    }
}
