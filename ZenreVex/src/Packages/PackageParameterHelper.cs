/*
 * Builds and edits stat names of the form "Name [p1; p2]", where the bracket holds parameters
 * separated by semicolons. The setters read the current parameters with GetParameters, filter out
 * the kind being replaced (positions or bet sizing), add the new value, and rebuild through
 * ReplaceParameters. That strips the old bracket, and SetParameters sorts the list with
 * StatParameterPriorityComparer before writing it back. The suffix, action and street helpers
 * insert text before " [" so the parameters stay at the end. StatParameterPriorityComparer ranks
 * positions and bet sizings apart from a fixed list of other known parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using System.Runtime.CompilerServices;

namespace ZenreVex.Packages;

public class PackageNameHelper
{
    #region Положение игрока

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string SetPositions(Positions playerPositions, string statName)
    {
        var parameters = GetParameters(statName);
        parameters.Remove(IsPositionParameter);
        parameters.Insert(0, playerPositions.ToStringRepresentation());
        return ReplaceParameters(statName, parameters);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string SetPositionsVsPositions(Positions playerPositions, Positions villainPositions, string statName)
    {
        // If the villain side covers every position it adds nothing, so only the player positions
        // are written. If both sides cover every position there is nothing to show, and the method
        // throws.
        if (villainPositions == (
                Positions.UTG | Positions.UTG1 | Positions.UTG2
                              | Positions.MP | Positions.MP1 | Positions.MP2
                              | Positions.CO
                              | Positions.BTN | Positions.SB | Positions.BB
            ))
        {
            if (playerPositions == (
                    Positions.UTG | Positions.UTG1 | Positions.UTG2
                                  | Positions.MP | Positions.MP1 | Positions.MP2
                                  | Positions.CO
                                  | Positions.BTN | Positions.SB | Positions.BB
                ))
                throw new InvalidOperationException("Can't build stat name for all vs all positions");

            return SetPositions(playerPositions, statName);
        }

        // If the player side covers every position, only the "vs" villain form is written.
        if (playerPositions == (
                Positions.UTG | Positions.UTG1 | Positions.UTG2
                              | Positions.MP | Positions.MP1 | Positions.MP2
                              | Positions.CO
                              | Positions.BTN | Positions.SB | Positions.BB
            ))
            return SetVsPositions(villainPositions, statName);

        var pars = GetParameters(statName);
        pars.Remove(IsPositionParameter);
        pars.Insert(0, $"{playerPositions.ToStringRepresentation()} vs {villainPositions.ToStringRepresentation()}");
        return ReplaceParameters(statName, pars);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string SetVsPositions(Positions villainPositions, string statName)
    {
        var parameters = GetParameters(statName);
        parameters.Remove(IsPositionParameter);
        parameters.Insert(0, $"vs {villainPositions.ToStringRepresentation()}");

        return ReplaceParameters(statName, parameters);
    }

    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string SetBetSizingInBB(double left, double right, string statName)
    {
        var parameters = GetParameters(statName);
        parameters.Remove(IsBetSizingParameter);

        // The value is formatted with default interpolation. For example, left=2 and right=+∞ give
        // "2bb+", while left=2 and right=5 give "2-5bb".
        var str = $"{left}";
        if (double.IsPositiveInfinity(right))
        {
            str += "bb+";
        }
        else
        {
            str += $"-{right}bb";
        }

        parameters.Add(str);

        return ReplaceParameters(statName, parameters);
    }


    //Анализ имени стата
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool ContainsParameters(string statName) => statName.Contains("[");


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool ContainsPosition(string statName)
    {
        var parameters = GetParameters(statName);
        return parameters.Any(IsPositionParameter);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsPositionParameter(string parameter)
    {
        // Uses a substring test against every Positions name, so a combined entry such as a "vs"
        // form also counts as a position parameter.
        return EnumHelper.GetValues<Positions>().Any(x => parameter.Contains(x.ToString()));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsBetSizingParameter(string parameter)
    {
        // Any parameter containing "bb" counts as a bet sizing, which is what SetBetSizingInBB
        // produces.
        return parameter.Contains("bb");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<string> GetParameters(string statName)
    {
        // When there is no bracket, the parameters string is null and the result is an empty list
        // rather than null.
        return GetParametersString(statName)
                   ?.Split([';'])
                    .ToList(x => x.Trim()) ??
               [];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetParametersString(string statName)
    {
        return statName.BetweenFirstAndNext("[", "]")
            ?.Trim();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string RemoveParameters(string statName)
    {
        if (ContainsParameters(statName))
        {
            // Removes everything from the first '[' through the first ']' inclusive, then trims.
            // For example, "VPIP [BTN]" becomes "VPIP".
            var begin = statName.IndexOf('[');
            var end = statName.IndexOf(']');
            return statName.Remove(begin, end - begin + 1)
                .Trim();
        }

        return statName;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string SetParameters(string statName, IEnumerable<string> parameters)
    {
        var list = parameters.ToList();
        // With an empty list the name is returned with no bracket at all, so removing the last
        // parameter drops the brackets too.
        if (!list.Any())
            return statName;

        // List.Sort with this comparer places position and bet-sizing parameters after the other
        // parameters. Any parameter the comparer does not know makes this throw.
        list.Sort(new StatParameterPriorityComparer());
        return $"{statName} [{list.AggregateToStr("; ").Trim()}]";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string ReplaceParameters(string statName, IEnumerable<string> parameters)
    {
        return SetParameters(RemoveParameters(statName), parameters);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string ReplaceParameters(string statName, string parameters)
    {
        // This overload writes the text exactly as given, without splitting or sorting, and writes
        // brackets even when the text is empty.
        return $"{RemoveParameters(statName).Trim()} [{parameters}]";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string AddParameter(string statName, string parameter)
    {
        var pars = GetParameters(statName);
        pars.Add(parameter);
        statName = RemoveParameters(statName);

        return SetParameters(statName, pars);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string AddSuffix(string statName, string suffix)
    {
        // A null name makes the suffix the whole name.
        if (statName == null)
            return suffix;

        var index = statName.IndexOf(" [", StringComparison.Ordinal);
        if (index == -1)
            return statName + suffix;

        // The suffix goes before " [". For example, "Fold [BTN]" with suffix "X" becomes "FoldX
        // [BTN]".
        return statName.Insert(index, suffix);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string AddAction(string statName, ActionTypes action)
    {
        if (statName == null)
            return AddSuffix(statName, action.ToString());

        // When the name without its bracket already ends with an action word (Limp, Donk, CBet or
        // any ActionTypes name), the new action is joined with a hyphen. For example, "CBet"
        // becomes "CBet-" followed by the action.
        if (new List<string>
                {
                    "Limp",
                    "Donk",
                    "CBet"
                }
                .Union(
                    EnumHelper.GetValues<ActionTypes>()
                        .Select(x => x.ToString()))
                .Any(x => RemoveParameters(statName).Trim().EndsWith(x)))
            return AddSuffix(statName, "-" + action);

        return AddSuffix(statName, action.ToString());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string AddStreet(string statName)
    {
        // A name that already ends with a separator only gets a space. Otherwise ":" begins the
        // first street and " | " separates later ones. For example, "PFR" becomes "PFR: ", and
        // "PFR: Call" becomes "PFR: Call | ".
        if (RemoveParameters(statName).Trim().EndsWith("|") || RemoveParameters(statName).Trim().EndsWith(":"))
            return AddSuffix(statName, " ");

        // The ":" check runs on the whole name, so a colon inside the bracket also selects " | ".
        return AddSuffix(statName, statName.Contains(":") ? " | " : ": ");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string RemoveDuplicatePars(string statName)
    {
        // Distinct keeps the first copy of each repeated parameter.
        return ReplaceParameters(statName, GetParameters(statName).Distinct());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string SortParameters(string statName)
    {
        if (string.IsNullOrEmpty(statName))
            throw new ArgumentException("Value cannot be null or empty.", nameof(statName));

        var parameters = GetParameters(statName);
        // Sorting in descending order with the comparer puts position and bet-sizing parameters
        // first, which is the reverse of the order SetParameters produces.
        var parameters2 = parameters?.OrderByDescending(x => x, new StatParameterPriorityComparer())
            .ToList();
        if (parameters2?.Count > 0)
            return ReplaceParameters(statName, parameters2);

        return statName;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string AddSpaceAfter(string str, string statName)
    {
        // Collapsing double spaces keeps an occurrence that already has a space from getting a
        // second one. For example, "A, B" with "," becomes "A,  B" and then "A, B".
        return statName.Replace(str, str + " ")
            .Replace("  ", " ");
    }
}

public class StatParameterPriorityComparer : IComparer<string>
{
    static StatParameterPriorityComparer()
    {
        // List order is rank: a lower index sorts earlier in ascending order. For example, "IP"
        // (0) compared with "HU" (2) gives a negative result.
        mPriority = new List<string>
                    {
                        //Положение игрока
                        "IP",
                        "OOP",
                        "HU",
                        "Multipot",
                        "vs Hero",

                        //Стадия турнира
                        "Deep Stacks",
                        "In the middle",
                        "3 players left",
                        "2 players left",

                        //Кол-во игроков
                        "3 players",
                        "4+ players",

                        "BSS",
                        "MSS"
                    };
    }

    private static List<string> mPriority;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Compare(string x, string y)
    {
        if (x == y)
            return 0;

        // Position parameters, and after them bet sizings, rank above every other kind. They are
        // tested before the list lookup, so they never need to be in the list.
        if (PackageNameHelper.IsPositionParameter(x))
            return 1;

        if (PackageNameHelper.IsPositionParameter(y))
            return -1;

        if (PackageNameHelper.IsBetSizingParameter(x))
            return 1;

        if (PackageNameHelper.IsBetSizingParameter(y))
            return -1;

        var xi = mPriority.IndexOf(x);
        var yi = mPriority.IndexOf(y);

        // A parameter that is neither a position, a bet sizing nor in the list throws, which
        // aborts any sort that contains it.
        if (xi == -1)
            throw new InvalidOperationException($"Undefined priority for parameter \"{x}\"");

        if (yi == -1)
            throw new InvalidOperationException($"Undefined priority for parameter \"{y}\"");

        return xi.CompareTo(yi);
    }
}
