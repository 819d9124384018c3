using System;
using System.Runtime.CompilerServices;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Poker;

namespace ZenreVex.Common
{
    public static class CurrencyExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double DollarTo(this int amount, Currencies currency)
        {
            // Converts a dollar amount into the target currency by dividing by its rate to
            // dollars. Play money is worth 0. Chips and Points are not accepted as a target and
            // throw.
            switch (currency)
            {
                case Currencies.Dollar:
                    return amount;
                case Currencies.Euro:
                    return amount/ConfigCurrencies.I.EuroToUsdRatio;
                case Currencies.Pound:
                    return amount/ConfigCurrencies.I.PountToUsdRatio;
                case Currencies.PlayMoney:
                    return 0;
                // The unset enum value is treated as dollars and passes through unchanged.
                case default(Currencies):
                    return amount;
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double DollarTo(this double amount, Currencies currency)
        {
            switch (currency)
            {
                case Currencies.Dollar:
                    return amount;
                case Currencies.Euro:
                    return amount/ConfigCurrencies.I.EuroToUsdRatio;
                case Currencies.Pound:
                    return amount/ConfigCurrencies.I.PountToUsdRatio;
                case Currencies.PlayMoney:
                    return 0;
                case default(Currencies):
                    return amount;
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Currencies ToCurrency(this AmountUnits units)
        {
            // Only the three real currencies map back; chip units and any other unit throw.
            switch (units)
            {
                case AmountUnits.EUR:
                    return Currencies.Euro;
                case AmountUnits.GBP:
                    return Currencies.Pound;
                case AmountUnits.USD:
                    return Currencies.Dollar;
                default:
                    throw new ArgumentOutOfRangeException(nameof(units));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AmountUnits ToAmountUnits(this Currencies currency)
        {
            // Play money maps to chip units. Chips, Points and the unset value throw.
            switch (currency)
            {
                case Currencies.Dollar:
                    return AmountUnits.USD;
                case Currencies.Euro:
                    return AmountUnits.EUR;
                case Currencies.Pound:
                    return AmountUnits.GBP;
                case Currencies.PlayMoney:
                    return AmountUnits.Chip;
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ToDollar(this double value, Currencies currency)
        {
            // Chips, Points and play money have no dollar value and give 0, so converting them to
            // any currency gives 0.
            switch (currency)
            {
                case Currencies.Dollar:
                    return value;
                case Currencies.Euro:
                    return value*ConfigCurrencies.I.EuroToUsdRatio;
                case Currencies.Pound:
                    return value*ConfigCurrencies.I.PountToUsdRatio;
                case Currencies.PlayMoney:
                    return 0;
                case Currencies.Chips:
                    return 0;
                case Currencies.Points:
                    return 0;
                case default(Currencies):
                    return value;
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float ToDollar(this float value, Currencies currency)
        {
            // The result is narrowed back to float, so precision beyond float range is lost.
            return (float) ToDollar((double) value, currency);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double InMainCurrency(this int value, Currencies from)
        {
            // The target is whatever main currency the configuration holds at call time.
            return ConvertCurrencies(value, from, ConfigCurrencies.I.MainCurrency);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ConvertCurrencies(this int value, Currencies from, Currencies to)
        {
            return ConvertCurrencies((double) value, from, to);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float ConvertCurrencies(this float value, Currencies from, Currencies to)
        {
            return (float) ConvertCurrencies((double) value, from, to);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ConvertCurrencies(this double value, Currencies from, Currencies to)
        {
            // The same currency returns the value untouched and skips a round trip through two
            // rates. Otherwise the value goes through dollars. For example, 10 EUR to GBP with
            // EuroToUsdRatio 1.1 and PountToUsdRatio 1.25 gives 10*1.1 = 11 dollars, then 11/1.25
            // = 8.8.
            if (from == to)
                return value;
            return ToDollar(value, from).DollarTo(to);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Currencies ReadCurrency(this string str)
        {
            // Only the three exact symbols are recognised. Any other text, including null, throws.
            if (str == "$")
                return Currencies.Dollar;
            if (str == "€")
                return Currencies.Euro;
            if (str == "£")
                return Currencies.Pound;
            throw new InvalidOperationException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToAbbreviation(this Currencies currency)
        {
            switch (currency)
            {
                case Currencies.Dollar:
                    return "$";
                case Currencies.Euro:
                    return "€";
                case Currencies.Pound:
                    return "£";
                case Currencies.Points:
                    return "Points";
                case Currencies.PlayMoney:
                    return "Play Money";
                // The unset value and Chips have no symbol and give null, so callers must handle a
                // missing label.
                case default(Currencies):
                case Currencies.Chips:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency));
            }
        }
    }
}
