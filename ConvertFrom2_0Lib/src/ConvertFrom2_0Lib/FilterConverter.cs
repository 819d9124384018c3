/*
 * Converts filters saved in an older model into the current filter model and writes them back to
 * disk. ConvertFilters drives the run: it lists the editor's .f marker files, then hands
 * RefactoredObjectConverter.ConvertAll a callback and a loader built on the old protobuf model,
 * and the callback converts and saves one old filter at a time. ConvertFilter then calls a
 * converter for each part: streets, actions, ranges, bet sizing and hand strength. For hand
 * strength, an infix string of numbered cells joined by &, | and ! is turned into nested cards,
 * after AddScopesForOr has wrapped each side of every | in parentheses. Enum values carry over by
 * name where the new enum has the same name, and otherwise by explicit mappings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.IO;
using Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.Common;
using ZenreVex.Config;
using Range = ZenreVex.Common.Range;

namespace ConvertFrom2_0Lib
{
    /// <summary>
    /// Stateless conversion helpers; several are extension methods on old model types, so they can
    /// be chained inside object initializers.
    /// </summary>
    public static class FilterConverter
    {
        /// <summary>
        /// Converts the filters in Config\Filters, moves each one into the folder given by its
        /// editor marker, and finally removes the marker folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ConvertFilters()
        {
            // Stays empty when the marker folder is missing, so every filter is then saved
            // directly in the default directory.
            var filterTreeMarkers = new List<string>();

            string filterTreeMarkersDirectoryPath = Environment.CurrentDirectory + @"\Config\Editor\FilterList";
            if (Directory.Exists(filterTreeMarkersDirectoryPath))
            {
                // Holds full paths, searched recursively, so folder nesting under FilterList is
                // kept in each path.
                filterTreeMarkers = Directory.GetFiles(filterTreeMarkersDirectoryPath, "*.f", SearchOption.AllDirectories).ToList();
            }

            RefactoredObjectConverter.ConvertAll<ConvertFrom2_0Lib.Old.Filter>(Environment.CurrentDirectory + @"\Config\Filters\", ".filter", oldFilter =>
            {
                // Conversion happens before any file work, so an exception thrown for an unmapped
                // enum value stops the run before this filter's marker is deleted.
                ZenreVex.Model.Filter newFilter = ConvertFilter(oldFilter);

                // The match is a substring test on the full path and takes the first hit, so a
                // marker whose file name ends with this filter's name plus ".f" also matches.
                string relativePath = filterTreeMarkers.FirstOrDefault(x => x.Contains(oldFilter.Name + ".f"));

                // Default target directory for the new filter type; a subfolder taken from the
                // marker may be appended to it below.
                string saveDir = PathsProvider.GetAbsoluteDir<ZenreVex.Model.Filter>();

                if (relativePath != null)
                {
                    // The marker is deleted as soon as it is matched, before the new filter is
                    // saved.
                    File.Delete(relativePath);
                    // Strips the base folder, the marker file name and any "%" from the path, then
                    // drops its last character; a non-empty remainder is the marker's subfolder,
                    // which is appended to the save directory.
                    relativePath = relativePath.Remove(Environment.CurrentDirectory + @"\Config\Editor\FilterList");
                    relativePath = relativePath.Remove(oldFilter.Name + ".f");
                    relativePath = relativePath.Remove("%");

                    relativePath = relativePath.RemoveLast(1);

                    if (relativePath.Length > 0)
                    {
                        saveDir += relativePath;
                    }
                }

                // Created before saving because a subfolder taken from a marker may not exist yet.
                DirectoryHelper.CreateIfNotExists(saveDir);

                // The new filter is written with a default SaveLoadObjectProto, while the old one
                // is read through the loader passed below, which uses the old protobuf model.
                new SaveLoadObjectProto().SaveObject(saveDir + @"\" + newFilter.GetFileName(), newFilter);
            }, false, new SaveLoadObjectProto(ConvertFrom2_0Lib.Old.ProtobufOldModel.Model));

            // Removes the whole marker tree, including markers that matched no filter.
            DirectoryHelper.DeleteIfExists(Environment.CurrentDirectory + @"\Config\Editor\FilterList");
        }

        /// <summary>
        /// Maps one old filter to the new model. When an old "default" flag is set, the matching
        /// field gets an empty list or a new ConfigBetSizing, and the stored groups are dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ZenreVex.Model.Filter ConvertFilter(ConvertFrom2_0Lib.Old.Filter oldFilter)
        {
            // BuildSecondDiagram is the negation of the old DoNotBuildSecondDiagram. HandOptions
            // keeps its values and converts only its keys; two old keys that parse to the same new
            // name make ToDictionary throw.
            var filter = new ZenreVex.Model.Filter
            {
                Id = oldFilter.Id,
                Name = oldFilter.Name,
                IsBase = oldFilter.IsBase,
                Streets = oldFilter.Streets.Select(ConvertStreetFilterOptions).ToList(),
                GroupsIds = oldFilter.IsPostflopDiagramGroupsDefault ? new List<int>() : oldFilter.GroupsIds,
                HandStregth = ConvertHandStrengthFilter(oldFilter.HandStregth),
                HandOptions = oldFilter.HandOptions.ToDictionary(kv => ConvertHandOptionParameter(kv.Key), kv => kv.Value),
                BoardGroupsIds = oldFilter.IsBoardGroupsDefault ? new List<int>() : oldFilter.BoardGroupsIds,
                BetSizing = oldFilter.IsBetSizingGroupsDefault ? new ConfigBetSizing() : ConvertConfigBetSizing(oldFilter.BetSizing),
                BuildSecondDiagram = !oldFilter.BuildStatRules.DoNotBuildSecondDiagram
            };

            return filter;
        }

        /// <summary>
        /// Matches the enum value by name, ignoring case; Enum.Parse throws ArgumentException when
        /// the new enum has no such name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandOptionParameters ConvertHandOptionParameter(ConvertFrom2_0Lib.Old.HandOptionParameters oldPar)
        {
            return (HandOptionParameters)Enum.Parse(typeof(HandOptionParameters), oldPar.ToString(), true);
        }

        /// <summary>
        /// Round-trips the rules through the old protobuf model: they are serialized with that
        /// model and deserialized back into the same old type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ConvertFrom2_0Lib.Old.BuildStatRules ConvertBuildStatRules(ConvertFrom2_0Lib.Old.BuildStatRules oldRules)
        {
            return ProtoHelper.Deserialize<ConvertFrom2_0Lib.Old.BuildStatRules>(ProtoHelper.SerializeToString(oldRules, ConvertFrom2_0Lib.Old.ProtobufOldModel.Model));
        }

        /// <summary>
        /// Each bet sizing option is serialized with the old protobuf model and deserialized as the
        /// new BetSizingOption, so the conversion depends on the two types sharing a compatible
        /// wire layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ConfigBetSizing ConvertConfigBetSizing(ConvertFrom2_0Lib.Old.ConfigBetSizing oldConfigBetSizing)
        {
            return new ConfigBetSizing()
            {
                DoNotCalculateBetSizingStats = oldConfigBetSizing.DoNotCalculateBetSizingStats,
                BetSizingOptions = oldConfigBetSizing.BetSizingOptions.Select(x => ProtoHelper.Deserialize<BetSizingOption>(ProtoHelper.SerializeToString(x, ConvertFrom2_0Lib.Old.ProtobufOldModel.Model))).ToList(),
            };
        }

        /// <summary>
        /// Maps one action. IsHerosAction becomes IsPlayersAction, each stat range goes through
        /// ConvertFilterStatRange, and each parameter key through ConvertActionParameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActionInFilter ConvertActionInFilter(ConvertFrom2_0Lib.Old.ActionInFilter oldAction)
        {
            var action = new ActionInFilter()
            {
                Type = oldAction.Type,
                IsPlayersAction = oldAction.IsHerosAction,
                Pars = new Dictionary<ZenreVex.Model.ActionParameters, double>(),
                Positions = oldAction.Positions,
                StatRanges = oldAction.StatRanges.Select(ConvertFilterStatRange).ToList(),
                IsStatRangesAppliedToLeftVillains = oldAction.IsStatRangesAppliedToLeftVillains
            };

            // Pars is filled with Add, so two old keys that convert to the same new key throw
            // ArgumentException.
            foreach (var kv in oldAction.Pars)
            {
                // An old value within 1e-6 of -1 becomes positive infinity, the same rule
                // ConvertRange applies to right bounds; for example, -1.0000001 gives infinity and
                // 5 stays 5.
                action.Pars.Add(ConvertActionParameter(kv.Key), kv.Value.IsAlmostEqual(-1d, 0.000001) ? double.PositiveInfinity : kv.Value);
            }

            return action;
        }

        /// <summary>
        /// Copies the filter id and the minimum opportunity count, and converts the range so that a
        /// -1 or MaxValue upper bound becomes infinity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FilterStatRange ConvertFilterStatRange(ConvertFrom2_0Lib.Old.FilterStatRange oldFilterStatRange)
        {
            return new FilterStatRange()
            {
                FilterId = oldFilterStatRange.FilterId,
                Range = ConvertRange(oldFilterStatRange.Range),
                MinOpportuniesCount = oldFilterStatRange.MinOpportuniesCount
            };
        }

        /// <summary>
        /// A name match in the new enum wins. Otherwise four renamed parameters are mapped by hand,
        /// and any other value throws NotImplementedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActionParameters ConvertActionParameter(ConvertFrom2_0Lib.Old.ActionParameters par)
        {
            ActionParameters actionPar;

            if (Enum.TryParse(par.ToString(), out actionPar))
            {
                return actionPar;
            }

            switch (par)
            {
                case ConvertFrom2_0Lib.Old.ActionParameters.IsFirstOnStreet:
                    return ActionParameters.IsFirstNonFoldActionOnStreet;
                case ConvertFrom2_0Lib.Old.ActionParameters.IsLastOnStreet:
                    return ActionParameters.IsLastNonFoldActionOnStreet;
                case ConvertFrom2_0Lib.Old.ActionParameters.IsFirstHerosActionOnStreet:
                    return ActionParameters.IsFirstPlayersActionOnStreet;
                case ConvertFrom2_0Lib.Old.ActionParameters.IsLastHerosActionOnStreet:
                    return ActionParameters.IsLastPlayersActionOnStreet;
                default:
                    throw new NotImplementedException("Should convert " + par.ToString());
            }
        }


        /// <summary>
        /// Each old action list becomes one ActionRow, in the same order. The actions inside a row
        /// keep their order through ConvertActionInFilter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StreetFilterOptions ConvertStreetFilterOptions(ConvertFrom2_0Lib.Old.StreetFilterOptions oldStreetOptions)
        {
            var options = new StreetFilterOptions()
            {
                Street = oldStreetOptions.Street,
                StreetDetails = ConvertStreetDetails(oldStreetOptions.StreetDetails),
                ActionRows = new List<ActionRow>()
            };

            foreach (var oldActionList in oldStreetOptions.Actions)
            {
                var actionRow = new ActionRow();
                // The row is added before its actions are set; the reference is shared, so the
                // list ends up holding the filled row.
                options.ActionRows.Add(actionRow);

                actionRow.Actions = oldActionList.List.Select(ConvertActionInFilter).ToList();
            }

            return options;
        }

        /// <summary>
        /// Returns null for a missing or default old detail block, so callers get null rather than
        /// an empty StreetDetails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StreetDetails ConvertStreetDetails(ConvertFrom2_0Lib.Old.StreetDetails oldStreetDetails)
        {
            if (oldStreetDetails == null || oldStreetDetails.IsDefault)
            {
                return null;
            }

            // The old block stores bounds as separate left/right fields. They are packed into old
            // Range objects only so that ConvertRange's infinity rule applies, e.g. players (2,
            // -1) becomes (2, +infinity).
            var details = new StreetDetails()
            {
                InitialPlayersCountRange = ConvertRange(new ConvertFrom2_0Lib.Old.Range(oldStreetDetails.PlayersLeft, oldStreetDetails.PlayersRight)),
                InitialPotRange = ConvertRange(new ConvertFrom2_0Lib.Old.Range(oldStreetDetails.InitialPotLeft, oldStreetDetails.InitialPotRight))
            };

            return details;
        }

        /// <summary>
        /// Keeps the left bound as is. A right bound within 1e-6 of -1 or of double.MaxValue
        /// becomes positive infinity, e.g. (10, MaxValue) becomes (10, +infinity).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Range ConvertRange(this ConvertFrom2_0Lib.Old.Range oldRange)
        {
            return new Range(oldRange.Left,
                oldRange.Right.IsAlmostEqual(-1d, 0.000001) || oldRange.Right.IsAlmostEqual(double.MaxValue, 0.000001) ?
                double.PositiveInfinity : oldRange.Right);
        }


        /// <summary>
        /// Copies the preflop range and builds the postflop card from the old expression string and
        /// its cell dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandStrengthFilter ConvertHandStrengthFilter(ConvertFrom2_0Lib.Old.HandStrengthFilter oldHs)
        {
            HandStrengthFilter hs = null;

            // All returns true for an empty range, so an empty PreflopRange is also marked full. A
            // blank expression gives an empty card instead of parsing.
            hs = new HandStrengthFilter()
            {
                PreflopRange = oldHs.PreflopRange,
                IsFullPreflopRange = oldHs.PreflopRange.All(x => x),
                Card = !String.IsNullOrWhiteSpace(oldHs.SystemStr) ? ConvertExpressionToCard(oldHs.SystemStr, oldHs.DicId_HandStrengthCell) : new HandStrengthCard()
            };

            // An expression wrapped whole in parentheses, such as "(1&2)", parses to a card whose
            // only item is the inner card; that wrapper is dropped here.
            if (hs.Card != null && hs.Card.Items.Count == 1 && hs.Card.Items.First() is HandStrengthCard)
            {
                hs.Card = hs.Card.Items[0] as HandStrengthCard;
            }

            return hs;
        }

        /// <summary>
        /// Recursive parser. It removes spaces and adds parentheses around | operands, then scans
        /// one character at a time and fills card.Items in order with cells, operators and nested
        /// cards. Numbers are keys into dicCells, and a missing key throws KeyNotFoundException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandStrengthCard ConvertExpressionToCard(string expression, Dictionary<int, ConvertFrom2_0Lib.Old.HandStrengthFilterCell> dicCells)
        {
            HandStrengthCard card = null;

            expression = expression.Replace(" ", "");
            // This must run before the scan: after it, each | sits between parenthesised groups,
            // so mixed & and | never meet at one level. For example, "1&2|3" becomes "(1&2)|(3)"
            // and parses as [card(1 And 2), Or, cell 3].
            expression = AddScopesForOr(expression);

            card = new HandStrengthCard();

            for (int i = 0; i < expression.Length; i++)
            {
                string c = expression[i].ToString();
                if (c == "(")
                {
                    // The sub-expression excludes both parentheses. Adding its length plus one
                    // puts i on the closing ")", and the loop's i++ then moves past it.
                    string subExpression = GetExpressionInScopes(expression, i);
                    i += subExpression.Length + 1;

                    // A group holding & or | becomes a nested card through recursion.
                    if (IsExpressionConvertableToCard(subExpression))
                    {
                        card.Items.Add(ConvertExpressionToCard(subExpression, dicCells));
                    }
                    else if (IsEpressionNotAndSingleCell(subExpression))
                    {
                        // A negated single cell such as "(!3)" is folded into the operator before
                        // it: "1&(!3)" yields [cell 1, AndNot, cell 3].
                        if (card.Items.LastOrDefault() is HandStrengthCardOperator)
                        {
                            var item = (card.Items.Last().Cast<HandStrengthCardOperator>());
                            if (item.Operator == HandStrengthOperators.And)
                            {
                                item.Operator = HandStrengthOperators.AndNot;
                            }
                            else if(item.Operator == HandStrengthOperators.Or)
                            {
                                item.Operator = HandStrengthOperators.OrNot;
                            }
                            else if (item.Operator == HandStrengthOperators.Not)
                            {
                                // A Not before a negated group cancels it, so "!(!5)" yields just
                                // cell 5.
                                card.Items.Remove(item);
                            }
                        }
                        else
                        {
                            // With no operator before it, for example at the start, an explicit
                            // Not item is added ahead of the cell.
                            card.Items.Add(new HandStrengthCardOperator() { Operator = HandStrengthOperators.Not });
                        }
                        card.Items.Add(ConvertExpressionToCell(subExpression.Remove("!"), dicCells));
                    }
                    else
                    {
                        // A group with no operator or "!" holds a single cell number, read by
                        // ConvertExpressionToCell.
                        card.Items.Add(ConvertExpressionToCell(subExpression, dicCells));
                    }
                }
                else if (c == "&")
                {
                    card.Items.Add(new HandStrengthCardOperator()
                    {
                        Operator = HandStrengthOperators.And
                    });
                }
                else if (c == "!")
                {
                    card.Items.Add(new HandStrengthCardOperator()
                    {
                        Operator = HandStrengthOperators.Not
                    });
                }
                else if (c == "|")
                {
                    card.Items.Add(new HandStrengthCardOperator()
                    {
                        Operator = HandStrengthOperators.Or
                    });
                }
                else
                {
                    // Any other character is taken as the start of a cell number, which is read in
                    // full. The index then moves by its digit count minus one, so the loop's i++
                    // lands on the next token; for example "12&3" reads 12 and continues at "&".
                    int keyValue = ReadInt(expression, i);
                    i += keyValue.ToString().Length - 1;

                    card.Items.Add(ConvertHandStrengthCell(dicCells[keyValue]));
                }
            }

            return card;
        }

        /// <summary>
        /// Reads the first number in the expression and converts that cell from the dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandStrengthCardCell ConvertExpressionToCell(string expression, Dictionary<int, ConvertFrom2_0Lib.Old.HandStrengthFilterCell> dicCells)
        {
            return ConvertHandStrengthCell(dicCells[ReadInt(expression, 0)]);
        }

        /// <summary>
        /// Skips any leading non-digits from index, gathers consecutive digits and stops at the
        /// first non-digit after them, so ReadInt("!12)", 0) returns 12. With no digits, num stays
        /// null and Int32.Parse throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ReadInt(string systemStr, int index)
        {
            string digits = "0123456789";
            bool lastProcessedIsDigit = false;
            string num = null;

            for (int i = index; i < systemStr.Length; i++)
            {
                if (digits.Contains(systemStr[i]))
                {
                    num += systemStr[i];
                    lastProcessedIsDigit = true;
                }
                else if(lastProcessedIsDigit)
                {
                    break;
                }
            }

            return Int32.Parse(num);
        }

        /// <summary>
        /// Returns the text between the "(" at openScopeIndex and its matching ")", counting nested
        /// pairs, so "(1&amp;(2|3))&amp;4" at index 0 gives "1&amp;(2|3)". For "()" it returns
        /// null, and without a closing ")" it returns the rest of the string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetExpressionInScopes(string systemStr, int openScopeIndex)
        {
            int closeScopeCountToSkip = 0;
            string expression = null;

            
            for (int i = openScopeIndex + 1; i < systemStr.Length; i++)
            {
                if (systemStr[i] == '(')
                {
                    closeScopeCountToSkip++;
                    expression += systemStr[i];
                }
                else if (systemStr[i] == ')')
                {
                    if (closeScopeCountToSkip == 0)
                    {
                        break;
                    }
                    else
                    {
                        closeScopeCountToSkip--;
                        expression += systemStr[i];
                    }
                }
                else
                {
                    expression += systemStr[i];
                }
            }

            return expression;
        }

        /// <summary>
        /// Wraps each side of every "|" in its own parentheses. For example, "1|2" becomes
        /// "(1)|(2)" and "(1|2)&amp;3" becomes "((1)|(2))&amp;3".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AddScopesForOr(string systemStr)
        {
            string expression = systemStr;

            for (int i = 0; i < expression.Length; i++)
            {
                if (expression[i] == '|')
                {
                    // The "(" is inserted after the bar first, so inserting ")" at i does not
                    // shift that position; the bar then sits at i+1.
                    expression = expression.Insert(i + 1, "(");
                    expression = expression.Insert(i, ")");

                    bool scopeNotClosed = false;


                    // Scans right from just after the new "(" for the ")" that closes the
                    // enclosing group, or for the end of the string, and inserts the closing ")"
                    // there. A "(" sets the flag, and the next ")" clears it instead of ending the
                    // scan.
                    for (int j = i + 3; j < expression.Length; j++)
                    {
                        if (expression[j] == '(')
                        {
                            scopeNotClosed = true;
                        }
                        else if (expression[j] == ')')
                        {
                            if (!scopeNotClosed)
                            {
                                expression = expression.Insert(j, ")");
                                break;
                            }
                            else
                            {
                                scopeNotClosed = false;
                            }
                        }

                        // When the right operand runs to the end of the string, the closing ")" is
                        // appended.
                        if (j == expression.Length - 1)
                        {
                            expression = expression.Insert(j + 1, ")");
                            break;
                        }
                    }

                    scopeNotClosed = false;

                    // Mirrors the right scan leftwards: it stops at the "(" that opens the
                    // enclosing group, or at the start, and inserts the opening "(" there.
                    for (int j = i - 1; j >= 0; j--)
                    {
                        if (expression[j] == ')')
                        {
                            scopeNotClosed = true;
                        }
                        else if (expression[j] == '(')
                        {
                            if (!scopeNotClosed)
                            {
                                expression = expression.Insert(j, "(");
                                break;
                            }
                            else
                            {
                                scopeNotClosed = false;
                            }
                        }



                        if (j == 0)
                        {
                            expression = expression.Insert(j, "(");
                            break;
                        }
                    }


                    // Moves i past the bar and its new "(" so the same bar is not handled again;
                    // the loop's i++ then continues in the right operand, where later bars get
                    // their own parentheses.
                    i += 2;
                }
            }

            return expression;
        }

        /// <summary>
        /// True when the group needs its own nested card, because it still joins several operands.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsExpressionConvertableToCard(string expression)
        {
            return expression.Contains("|") || expression.Contains("&");
        }

        /// <summary>
        /// True for a negated single cell such as "!7", which the parser folds into the operator
        /// before it instead of nesting a card.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEpressionNotAndSingleCell(string expression)
        {
            return !expression.Contains("|") && !expression.Contains("&") && expression.Contains("!");
        }

        /// <summary>
        /// Converts all three board masks. The hand value mask goes to only one street, the one
        /// named by HandValueStreet; when that is null the hand value masks stay at their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandStrengthCardCell ConvertHandStrengthCell(ConvertFrom2_0Lib.Old.HandStrengthFilterCell oldCell)
        {
            var cell = new HandStrengthCardCell()
            {
                FlopBoardMask = oldCell.FlopBoardMask.ConvertFlopFilter(),
                TurnBoardMask = oldCell.TurnBoardMask.ConvertTurnFilter(),
                RiverBoardMask = oldCell.RiverBoardMask.ConvertRiverFilter(),
            };

            if (oldCell.HandValueStreet != null)
            {
                switch (oldCell.HandValueStreet.Value)
                {
                    case Streets.Flop:
                        cell.FlopHandValueMask = oldCell.HandValueMask.ConvertHandValue();
                        break;
                    case Streets.Turn:
                        cell.TurnHandValueMask = oldCell.HandValueMask.ConvertHandValue();
                        break;
                    case Streets.River:
                        cell.RiverHandValueMask = oldCell.HandValueMask.ConvertHandValue();
                        break;
                    // Any other street value sets no hand value mask.
                    default:
                        break;
                }
            }

            return cell;
        }

        /// <summary>
        /// Rebuilds the flag mask one old flag at a time, starting from 0, so an empty old mask
        /// gives 0. Same-named flags copy across; a name with no match and no mapping throws
        /// NotImplementedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static HandValues ConvertHandValue(this ConvertFrom2_0Lib.Old.HandValues oldMask)
        {
            HandValues mask = 0;
            foreach (var val in oldMask.GetFlags())
            {
                ZenreVex.Model.HandValues newVal;
                if (Enum.TryParse(val.ToString(), out newVal))
                {
                    mask |= newVal;
                }
                else if (val == ConvertFrom2_0Lib.Old.HandValues.TwoPairOrTrips)
                {
                    // The combined old flag expands to the three new two-pair flags.
                    mask |= HandValues.WorseTwoPair;
                    mask |= HandValues.MiddleTwoPair;
                    mask |= HandValues.BestTwoPair;
                }
                else
                {
                    throw new NotImplementedException("Should convert " + val);
                }
            }

            return mask;
        }

        /// <summary>
        /// Same-named flags copy across. Old flags that covered several ranks are split into the
        /// separate rank flags, e.g. HighCardT8 becomes HighCardT, HighCard9 and HighCard8. Any
        /// other unmatched flag throws NotImplementedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FlopBoard ConvertFlopFilter(this ConvertFrom2_0Lib.Old.FlopBoard oldMask)
        {
            FlopBoard mask = 0;
            foreach (var val in oldMask.GetFlags())
            {
                ZenreVex.Model.FlopBoard newVal;
                if (Enum.TryParse(val.ToString(), out newVal))
                {
                    mask |= newVal;
                    continue;
                }


                switch (val)
                {
                    case ConvertFrom2_0Lib.Old.FlopBoard.HighCardQJ:
                        mask |= FlopBoard.HighCardQ;
                        mask |= FlopBoard.HighCardJ;
                        break;
                    case ConvertFrom2_0Lib.Old.FlopBoard.HighCardT8:
                        mask |= FlopBoard.HighCardT;
                        mask |= FlopBoard.HighCard9;
                        mask |= FlopBoard.HighCard8;
                        break;
                    case ConvertFrom2_0Lib.Old.FlopBoard.HighCard98:
                        mask |= FlopBoard.HighCard9;
                        mask |= FlopBoard.HighCard8;
                        break;
                    case ConvertFrom2_0Lib.Old.FlopBoard.SecondCardQJ:
                        mask |= FlopBoard.SecondCardQ;
                        mask |= FlopBoard.SecondCardJ;
                        break;
                    case ConvertFrom2_0Lib.Old.FlopBoard.SecondCardT8:
                        mask |= FlopBoard.SecondCardT;
                        mask |= FlopBoard.SecondCard9;
                        mask |= FlopBoard.SecondCard8;
                        break;
                    case ConvertFrom2_0Lib.Old.FlopBoard.SecondCard98:
                        mask |= FlopBoard.SecondCard9;
                        mask |= FlopBoard.SecondCard8;
                        break;
                    case ConvertFrom2_0Lib.Old.FlopBoard.ThirdCardQJ:
                        mask |= FlopBoard.ThirdCardQ;
                        mask |= FlopBoard.ThirdCardJ;
                        break;
                    case ConvertFrom2_0Lib.Old.FlopBoard.ThirdCardT8:
                        mask |= FlopBoard.ThirdCardT;
                        mask |= FlopBoard.ThirdCard9;
                        mask |= FlopBoard.ThirdCard8;
                        break;
                    default:
                        throw new NotImplementedException("Should convert " + val);
                }
            }

            return mask;
        }

        /// <summary>
        /// Old turn flags without a same-named new flag are expanded into the rank flags they
        /// cover, e.g. KJ becomes TurnCardK, TurnCardQ and TurnCardJ. Others throw
        /// NotImplementedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TurnBoard ConvertTurnFilter(this ConvertFrom2_0Lib.Old.TurnBoard oldMask)
        {
            TurnBoard mask = 0;
            foreach (var val in oldMask.GetFlags())
            {
                ZenreVex.Model.TurnBoard newVal;
                if (Enum.TryParse(val.ToString(), out newVal))
                {
                    mask |= newVal;
                    continue;
                }


                switch (val)
                {
                    case ConvertFrom2_0Lib.Old.TurnBoard.A:
                        mask |= TurnBoard.TurnCardA;
                        break;
                    case ConvertFrom2_0Lib.Old.TurnBoard.KJ:
                        mask |= TurnBoard.TurnCardK;
                        mask |= TurnBoard.TurnCardQ;
                        mask |= TurnBoard.TurnCardJ;
                        break;
                    case ConvertFrom2_0Lib.Old.TurnBoard.TLower:
                        mask |= TurnBoard.TurnCardT;
                        mask |= TurnBoard.TurnCard9;
                        mask |= TurnBoard.TurnCard8;
                        mask |= TurnBoard.TurnCard72;
                        break;
                    default:
                        throw new NotImplementedException("Should convert " + val);
                }
            }

            return mask;
        }

        /// <summary>
        /// Follows the same rules as the turn conversion, using the river flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static RiverBoard ConvertRiverFilter(this ConvertFrom2_0Lib.Old.RiverBoard oldMask)
        {
            RiverBoard mask = 0;
            foreach (var val in oldMask.GetFlags())
            {
                ZenreVex.Model.RiverBoard newVal;
                if (Enum.TryParse(val.ToString(), out newVal))
                {
                    mask |= newVal;
                    continue;
                }

                switch (val)
                {
                    case ConvertFrom2_0Lib.Old.RiverBoard.A:
                        mask |= RiverBoard.RiverCardA;
                        break;
                    case ConvertFrom2_0Lib.Old.RiverBoard.KJ:
                        mask |= RiverBoard.RiverCardK;
                        mask |= RiverBoard.RiverCardQ;
                        mask |= RiverBoard.RiverCardJ;
                        break;
                    case ConvertFrom2_0Lib.Old.RiverBoard.TLower:
                        mask |= RiverBoard.RiverCardT;
                        mask |= RiverBoard.RiverCard9;
                        mask |= RiverBoard.RiverCard8;
                        mask |= RiverBoard.RiverCard72;
                        break;
                    default:
                        throw new NotImplementedException("Should convert " + val);
                }
            }

            return mask;
        }
    }
}
