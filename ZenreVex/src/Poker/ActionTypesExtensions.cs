/*
 * Converts poker actions to and from text and sorts them into two families: check/bet, and
 * fold/call/raise. GetAnalogActionTypes and IsAnalogueTo both use that split. The text helpers
 * give each action a capitalized word, a lowercase word, a lowercase plural or a single letter,
 * and two helpers read words back. Each method is a stateless switch. Enum values outside the five
 * handled ones throw, except in IsRaiseGroup and IsFoldOrCheck (which return false) and in
 * ToActionType, which returns null for any unmatched string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ZenreVex.Poker
{
    public static class ActionTypesExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ActionTypes> GetAnalogActionTypes(this ActionTypes action)
        {
            // Builds a new list on each call, holding the other members of the action's family but
            // not the action itself. For example, Call gives [Fold, Raise] and Check gives [Bet].
            // Unhandled values throw ArgumentException with no message.
            switch (action)
            {
                case ActionTypes.Bet:
                    return new List<ActionTypes>() { ActionTypes.Check };
                case ActionTypes.Check:
                    return new List<ActionTypes>() { ActionTypes.Bet };
                case ActionTypes.Call:
                    return new List<ActionTypes>() { ActionTypes.Fold, ActionTypes.Raise };
                case ActionTypes.Fold:
                    return new List<ActionTypes>() { ActionTypes.Call, ActionTypes.Raise };
                case ActionTypes.Raise:
                    return new List<ActionTypes>() { ActionTypes.Fold, ActionTypes.Call };
                default:
                    throw new ArgumentException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAnalogueTo(this ActionTypes action, ActionTypes action1)
        {
            // Compares families only, and an action counts as analogous to itself: Fold vs Fold is
            // true, Call vs Check is false. An unhandled first argument falls through to the
            // throw, but an unhandled second argument just yields false.
            switch (action)
            {
                case ActionTypes.Fold:
                case ActionTypes.Call:
                case ActionTypes.Raise:
                    return action1 == ActionTypes.Call || action1 == ActionTypes.Raise
                                                       || action1 == ActionTypes.Fold;
                case ActionTypes.Check:
                case ActionTypes.Bet:
                    return action1 == ActionTypes.Bet || action1 == ActionTypes.Check;
            }
            throw new ArgumentException("wrong action");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToLongAbbrWithS(this ActionTypes type)
        {
            // Adds "s" to the capitalized word, so Check gives "Checks". The leading capital
            // stays, unlike in ToLongAbbrLowCaseS. Unhandled values throw from ToLongAbbr.
            return ToLongAbbr(type) + "s";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToLongAbbr(this ActionTypes type)
        {
            switch (type)
            {
                case ActionTypes.Fold:
                    return "Fold";
                case ActionTypes.Check:
                    return "Check";
                case ActionTypes.Bet:
                    return "Bet";
                case ActionTypes.Raise:
                    return "Raise";
                case ActionTypes.Call:
                    return "Call";
                default:
                    throw new ArgumentException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToLongAbbrLowCaseS(this ActionTypes type)
        {
            // Lowercase plurals such as "raises". ToActionType parses each of these back.
            switch (type)
            {
                case ActionTypes.Fold:
                    return "folds";
                case ActionTypes.Check:
                    return "checks";
                case ActionTypes.Bet:
                    return "bets";
                case ActionTypes.Raise:
                    return "raises";
                case ActionTypes.Call:
                    return "calls";
                default:
                    throw new ArgumentException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToLongAbbrLowCase(this ActionTypes type)
        {
            // Lowercase singular words. ToActionType also parses each of these back.
            switch (type)
            {
                case ActionTypes.Fold:
                    return "fold";
                case ActionTypes.Check:
                    return "check";
                case ActionTypes.Bet:
                    return "bet";
                case ActionTypes.Raise:
                    return "raise";
                case ActionTypes.Call:
                    return "call";
                default:
                    throw new ArgumentException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToShortAbr(this ActionTypes type)
        {
            // One letter per action. Check is "X" and Call is "C", so all five codes are distinct.
            switch (type)
            {
                case ActionTypes.Fold:
                    return "F";
                case ActionTypes.Check:
                    return "X";
                case ActionTypes.Bet:
                    return "B";
                case ActionTypes.Raise:
                    return "R";
                case ActionTypes.Call:
                    return "C";
                default:
                    throw new ArgumentException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToShorActionAbbr(this string actionStr)
        {
            // Accepts only the exact capitalized words that ToLongAbbr produces and maps them to
            // ToShortAbr's letters, so "Check" gives "X". Inputs such as "bet" or "Bets" throw,
            // with the input as the exception message.
            switch (actionStr)
            {
                case "Bet":
                    return "B";
                case "Fold":
                    return "F";
                case "Raise":
                    return "R";
                case "Check":
                    return "X";
                case "Call":
                    return "C";
                default:
                    throw new ArgumentException(actionStr);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActionTypes? ToActionType(this string actionStr)
        {
            // Exact, case-sensitive match on capitalized or lowercase, singular or plural forms.
            // Mixed case such as "CALL" returns null instead of throwing, and so does a null
            // string, since it matches no case. A trailing carriage return is accepted only for
            // check and fold forms, so "Folds\r" parses but "call\r" returns null.
            switch (actionStr)
            {
                case "Call":
                case "calls":
                case "call":
                case "Calls":
                    return ActionTypes.Call;
                case "Raise":
                case "raise":
                case "raises":
                case "Raises":
                    return ActionTypes.Raise;
                case "Check":
                case "check":
                case "checks":
                case "Checks":
                case "check\r":
                case "checks\r":
                case "Check\r":
                case "Checks\r":
                    return ActionTypes.Check;
                case "Bet":
                case "bet":
                case "bets":
                case "Bets":
                    return ActionTypes.Bet;
                case "Fold":
                case "fold":
                case "folds":
                case "Folds":
                case "fold\r":
                case "folds\r":
                case "Fold\r":
                case "Folds\r":
                    return ActionTypes.Fold;
                default:
                    return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRaiseGroup(this ActionTypes type)
        {
            // Fold, Raise and Call return true, the same family IsAnalogueTo groups. Check, Bet
            // and any other value return false instead of throwing.
            switch (type)
            {
                case ActionTypes.Fold:
                case ActionTypes.Raise:
                case ActionTypes.Call:
                    return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFoldOrCheck(this ActionTypes type)
        {
            // Takes one action from each family: Fold from fold/call/raise and Check from
            // check/bet.
            return type == ActionTypes.Fold || type == ActionTypes.Check;
        }
    }
}
