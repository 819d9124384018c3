/*
 * Converts poker table positions between text and Positions flag values and answers questions
 * about seat order. Each position is handled as a single bit. Shifts, a base-2 logarithm, AND and
 * XOR drive next-position, shifting, intersection and description. DistanceToBtn and ToPosAbbr map
 * each single flag by hand. GetDescription builds text from a combined mask through ToPosAbbr,
 * while ToStringRepresentation uses enum names and the private Format helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Poker
{
    /// <summary>
    ///     Pooker positions extensions
    /// </summary>
    public static class PositionExtensions
    {
        /// <summary>
        ///     Find position by his name
        /// </summary>
        /// <param name="str">position name</param>
        /// <returns>position</returns>
        /// <exception cref="ArgumentException">position name is wrong</exception>
        public static Positions ToPosition(this string str)
        {
            // Upper-casing makes the match case-insensitive, so "btn" and "Btn" both give BTN. A
            // null string fails here, before the switch.
            string quotation = str.ToUpper();

            switch (quotation)
            {
                case "SB":
                    return Positions.SB;
                case "BB":
                    return Positions.BB;
                case "BTN":
                    return Positions.BTN;
                case "CO":
                    return Positions.CO;
                case "MP2":
                    return Positions.MP2;
                case "MP1":
                    return Positions.MP1;
                case "MP":
                    return Positions.MP;
                case "UTG":
                    return Positions.UTG;
                case "UTG1":
                    return Positions.UTG1;
                case "UTG2":
                    return Positions.UTG2;
            }

            // Any unmatched name ends here, and the message carries the caller's original spelling
            // rather than the upper-cased one.
            throw new ArgumentException("ToPosition: " + str);
        }

        /// <summary>
        /// Counts seats to the button, going backwards from it: BTN 0, CO 1 up to UTG 7, then BB 8
        /// and SB 9. A combined or zero mask reaches the default and throws.
        /// </summary>
        public static int DistanceToBtn(this Positions pos)
        {
            switch (pos)
            {
                case Positions.UTG:
                    return 7;
                case Positions.UTG1:
                    return 6;
                case Positions.UTG2:
                    return 5;
                case Positions.MP:
                    return 4;
                case Positions.MP1:
                    return 3;
                case Positions.MP2:
                    return 2;
                case Positions.CO:
                    return 1;
                case Positions.BTN:
                    return 0;
                case Positions.SB:
                    return 9;
                case Positions.BB:
                    return 8;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        ///     Get position name
        /// </summary>
        /// <param name="pos">position</param>
        /// <returns>position name</returns>
        public static string ToPosAbbr(this Positions pos)
        {
            switch (pos)
            {
                case Positions.CO:
                    return "CO";
                case Positions.MP2:
                    return "MP2";
                case Positions.MP1:
                    return "MP1";
                case Positions.MP:
                    return "MP";
                case Positions.UTG2:
                    return "UTG2";
                case Positions.UTG1:
                    return "UTG1";
                case Positions.UTG:
                    return "UTG";
                case Positions.BTN:
                    return "BTN";
                case Positions.SB:
                    return "SB";
                case Positions.BB:
                    return "BB";
            }

            // Zero or any mask with more than one bit set yields null, so callers must pass a
            // single flag.
            return null;
        }

        /// <summary>
        ///     Get next position by table data
        /// </summary>
        /// <param name="pos">position</param>
        /// <param name="tableSize">table size</param>
        /// <returns>next position by table data</returns>
        public static Positions GetNextPosition(this Positions pos, int tableSize)
        {
            // Moving to the next seat doubles the value, e.g. 16 becomes 32.
            int nextPositionValue = ((int) pos) << 1;

            // Shift binds looser than subtraction, so the limit is 1 << (tableSize - 1). With
            // tableSize 6 the limit is 32: pos 16 gives 32, but pos 32 gives 64, which exceeds 32
            // and wraps to BB.
            return nextPositionValue > (1 << tableSize - 1) ? Positions.BB : (Positions) nextPositionValue;
        }

        /// <summary>
        ///     Check positions
        /// </summary>
        /// <param name="pos">other position</param>
        /// <param name="herosPos">my position</param>
        /// <param name="activePlayersCount"></param>
        /// <returns></returns>
        public static bool IsInPosition(this Positions pos, Positions herosPos, int activePlayersCount)
        {
            // Heads-up short-circuits everything else: only SB counts as in position, whatever
            // hero holds.
            if (activePlayersCount == 2)
                return pos == Positions.SB;

            if (pos == 0 || herosPos == 0)
                return false;

            if (pos == Positions.BB && herosPos == Positions.SB)
                return true;

            // Values 1 and 2 are never in position past this point, apart from the BB-versus-SB
            // case above.
            if ((int) pos < 4)
                return false;

            // A lower bit value counts as acting later, so pos is in position when it is below
            // hero's value, or when hero sits on value 1 or 2.
            return (int) pos < (int) herosPos || (int) herosPos <= 2;
        }

        /// <summary>
        ///     Check the intersection of positions
        /// </summary>
        /// <param name="pos1">position 1</param>
        /// <param name="pos2">position 2</param>
        /// <returns>true if positions intersect</returns>
        public static bool Intersect(this Positions pos1, Positions pos2)
        {
            if (pos1 == 0 || pos2 == 0)
                return false;

            // Any shared bit counts, so masks BTN|CO and CO|MP intersect.
            return (pos1 & pos2) > 0;
        }

        /// <summary>
        ///     Get description string
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static string GetDescription(this Positions pos)
        {
            string description = null;

            // This group stops at MP1, unlike the EarlyPositions constant, which also includes
            // MP2.
            Positions earlyPositions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP |
                                       Positions.MP1;
            // Only a mask holding all five early flags is collapsed into one "UTG-MP1" label; XOR
            // then removes those bits so they are not listed again.
            if ((pos & earlyPositions) == earlyPositions)
            {
                description = "UTG-MP1,";
                pos ^= earlyPositions;
            }

            // Walks bits 9 down to 0, appending each remaining flag's abbreviation followed by a
            // comma. CutLastChar is then applied to the comma-terminated text.
            for (int i = 9; i >= 0; --i)
            {
                if (((int) pos & (1 << i)) > 0)
                {
                    description += ToPosAbbr((Positions) (1 << i)) + ",";
                }
            }

            return description.CutLastChar();
        }

        /// <summary>
        ///     Get position string (x-x,x,x)
        /// </summary>
        /// <param name="positions">positions</param>
        /// <returns>string</returns>
        public static string ToStringRepresentation(this Positions positions)
        {
            // Sorts the flags in descending value and merges runs of adjacent bits (where the
            // ratio is exactly 2) into ranges.
            List<Positions> values = positions.GetFlags().ToList();

            if (values.Count == 1)
                return positions.ToString();

            if (values.Count == 0)
                return null;

            string result = null;

            // Example with values 64, 32, 16, 2: the run 64→32→16 is extended silently. At 2, the
            // ratio 16/2 is 8, so the run is closed as Format(64, 16), giving "A-C", and ",D" is
            // appended.
            values.SortBy(x => -(int) x);

            Positions last = values.Last();
            Positions first = values.First();

            Positions prev = first;
            foreach (var pInt in values.NotEqual(first))
            {
                // Still inside a run of neighbouring bits and not yet at the end, so the run's end
                // just moves forward.
                if ((int) prev / (int) pInt == 2 && pInt != last)
                {
                    prev = pInt;
                    continue;
                }

                if (pInt == last)
                {
                    result += result != null ? "," : "";
                    if ((int) prev / (int) pInt == 2)
                    {
                        result += Format(first, pInt);
                    }
                    else
                    {
                        result += Format(first, prev);
                        result = result + "," + pInt;
                    }
                }
                else
                {
                    // A gap closes the current run and starts a new one at pInt.
                    result += (result != null ? "," : "") + Format(first, prev);
                    first = pInt;
                    prev = pInt;
                }
            }

            return result;
        }

        private static string Format(Positions a, Positions b)
        {
            // Two neighbouring bits print as "A,B" and longer spans print as "A-B". A single value
            // prints its enum name.
            return a != b
                    ? string.Format("{0}{1}{2}", a, (int) a / (int) b == 2 ? "," : "-", b)
                    : a.ToString();
        }

        /// <summary>
        ///     Get shifted position
        /// </summary>
        /// <param name="pos">position</param>
        /// <param name="delta">shifting delta</param>
        /// <param name="playersCount">players count</param>
        /// <returns>new position</returns>
        public static Positions GetPositionShifted(this Positions pos, int delta, int playersCount)
        {
            // Moves the seat index back by delta and corrects it by one table length at most. With
            // index 3, delta 5 and 6 players, -2 becomes 4 and the result is 1 << 4 = 16, so
            // |delta| should stay below playersCount.
            int positionIndex = pos.GetPositionIndex() - delta;

            if (positionIndex < 0)
                positionIndex += playersCount;
            else if (positionIndex > playersCount - 1)
                positionIndex -= playersCount;

            return (Positions) (1 << positionIndex);
        }

        /// <summary>
        ///     Get position bits index
        /// </summary>
        /// <param name="pos">position</param>
        /// <returns>index</returns>
        public static int GetPositionIndex(this Positions pos)
        {
            // For a single flag this is its bit index, e.g. 8 gives 3. For a combined mask the
            // truncation gives the index of the highest set bit.
            return (int) Math.Log((int) pos, 2);
        }

        /// <summary>
        ///     Parse position range. e.g. (SB-HJ)
        /// </summary>
        /// <param name="str">string</param>
        /// <returns></returns>
        public static Positions ParsePositionsRange(this string str)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Union of all ten single-position flags, matching the ten cases handled by ToPosAbbr and
        /// DistanceToBtn.
        /// </summary>
        public const Positions AllPositions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP |
                                              Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN |
                                              Positions.SB | Positions.BB;

        public const Positions EarlyPositions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP |
                                                Positions.MP1 | Positions.MP2;

        public const Positions Blinds = Positions.SB | Positions.BB;

        public const Positions BtnCo = Positions.CO | Positions.BTN;
    }
}
