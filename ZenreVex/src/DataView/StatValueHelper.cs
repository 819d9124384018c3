/*
 * Turns a cases/opportunities pair into a percentage and its display string, formatted with the
 * invariant culture.
 */
using System;
using System.Globalization;
using Common;
using ZenreVex.Config;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public class StatValueHelper
    {
        public static StatValue GetStatValue(int cases, int opps)
        {
            StatValue statValue;

            statValue = new StatValue
            {
                Cases = cases,
                Opps = opps
            };

            // With no opportunities, Value stays unset and the string shows "--".
            if (opps == 0)
                statValue.ValueString = "--";
            else
            {
                // Casting before the division keeps the fraction: 1 case out of 3 opps gives
                // 33.33, not the integer result 33.
                statValue.Value = (double)cases * 100 / opps;

                // By config, a value near 100 can show as 99. Values up to
                // MaxValueToDisplayOneDecimal keep one decimal, and larger ones are rounded to
                // whole numbers.
                if (ConfigDataViewGeneral.I.Display99InsteadOf100 && statValue.Value.Value.IsAlmostEqual(100))
                    statValue.ValueString = "99";
                else if (statValue.Value <= ConfigDataViewGeneral.I.MaxValueToDisplayOneDecimal)
                    statValue.ValueString = Math.Round(statValue.Value.Value, 1).ToString(CultureInfo.InvariantCulture);
                else
                    statValue.ValueString = Math.Round(statValue.Value.Value).ToString(CultureInfo.InvariantCulture);
            }

            return statValue;
        }
    }
}
