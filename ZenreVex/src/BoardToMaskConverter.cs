/*
 * Builds bit-flag masks that describe a poker board, one mask per street (flop, turn, river), by
 * OR-ing flags chosen from the board's derived properties: rank buckets for the top cards, suit
 * patterns, pairing patterns and connectivity. Each method first returns the zero mask when its
 * street has no cards. Otherwise it fills its mask independently from the others. The three
 * methods share no state and can be called in any order on the same board. The river method also
 * reads flop and turn suit properties, to tell whether the river card newly made three cards of
 * one suit.
 */
using System.Linq;

using Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex
{
    /// <summary>
    /// Stateless holder of static converters; nothing here keeps data between calls.
    /// </summary>
    public class BoardToMaskConverter
    {
        /// <summary>
        /// The flop mask holds exactly one high-card flag, at most one second-card and one
        /// third-card flag, at most one pairing flag, exactly one suit flag, and any number of
        /// connectivity flags.
        /// </summary>
        public static FlopBoard GetFlopMask(Board board)
        {
            FlopBoard result = 0;

            // An empty flop yields the zero mask, so no card properties are read when there are no
            // flop cards.
            if (board.IsEmptyOnStreet(Streets.Flop))
                return 0;

            result = 0;

            if (board.IsEmptyOnStreet(Streets.Flop))
                return result;

            // Cases mix enum labels cast to int with literal ranks; any rank without its own case
            // falls to HighCard72, so a non-empty flop always gets one high-card flag.
            switch (board.FlopHighCard.Rank)
            {
                case (int)LabelRank.T: result |= FlopBoard.HighCardT; break;
                case (int)LabelRank.J: result |= FlopBoard.HighCardJ; break;

                case 8: result |= FlopBoard.HighCard8; break;
                case 9: result |= FlopBoard.HighCard9; break;
                case 12: result |= FlopBoard.HighCardQ; break;
                case 13: result |= FlopBoard.HighCardK; break;
                case 14: result |= FlopBoard.HighCardA; break;
                default:
                    result |= FlopBoard.HighCard72;
                    break;
            }

            // The second-card and third-card groups are filled only when those cards exist. Each
            // switch lists fewer ranks of its own than the one before it, and any unlisted rank
            // goes to that position's 72 flag.
            if (board.FlopSecondCard != null)
            {
                switch (board.FlopSecondCard.Rank)
                {
                    case (int)LabelRank.T: result |= FlopBoard.SecondCardT; break;
                    case (int)LabelRank.J: result |= FlopBoard.SecondCardJ; break;
                    case 8: result |= FlopBoard.SecondCard8; break;
                    case 9: result |= FlopBoard.SecondCard9; break;
                    case 12: result |= FlopBoard.SecondCardQ; break;
                    case 13: result |= FlopBoard.SecondCardK; break;
                    default:
                        result |= FlopBoard.SecondCard72;
                        break;
                }
            }

            if (board.FlopThirdCard != null)
            {
                switch (board.FlopThirdCard.Rank)
                {
                    case (int)LabelRank.T: result |= FlopBoard.ThirdCardT; break;
                    case (int)LabelRank.J: result |= FlopBoard.ThirdCardJ; break;
                    case 8: result |= FlopBoard.ThirdCard8; break;
                    case 9: result |= FlopBoard.ThirdCard9; break;
                    case 12: result |= FlopBoard.ThirdCardQ; break;
                    default:
                        result |= FlopBoard.ThirdCard72;
                        break;
                }
            }

            // The trips flag and the paired flags exclude each other, because the paired check
            // runs only when IsFlopXXX is false.
            if (board.IsFlopXXX)
                result |= FlopBoard.ThreeOnBoard;
            else
            {
                int rank1, rank2;
                if (board.IsFlopPaired(out rank1, out rank2))
                {
                    // rank1 below rank2 picks the Below flag, and equal or greater picks Above;
                    // for example rank1 5 and rank2 9 gives BoardPairedBelowThirdCard.
                    if (rank1 < rank2) result |= FlopBoard.BoardPairedBelowThirdCard;
                    else result |= FlopBoard.BoardPairedAboveThirdCard;
                }
            }

            // The else-if chain sets exactly one of the three suit flags, tested from most suited
            // to least.
            if (board.IsFlop3f)
                result |= FlopBoard.AllThreeCardsOfOneSuit;
            else if (board.IsFlop2f) result |= FlopBoard.ExactlyTwoCardsOfOneSuit;
            else result |= FlopBoard.AllThreeCardsOfDifferrentSuit;

            int gap1 = board.GapFlop1;
            int gap2 = board.GapFlop2;
            // When both gaps are zero, the mask is returned before any connectivity flag is added.
            if (gap1 == 0 && gap2 == 0) return result;

            // The connectivity flags are not exclusive. Gaps 1 and 2 set AnyTwoCardsAreConnected,
            // TwoCardsAreGapped and CardsAreInARow1Gap together.
            if (gap1 == 1 || gap2 == 1)
            {
                result |= FlopBoard.AnyTwoCardsAreConnected;
            }

            if (gap1 == 2 || gap2 == 2)
            {
                result |= FlopBoard.TwoCardsAreGapped;
            }

            if (gap1 == 1 && gap2 == 2 ||
                gap1 == 2 && gap2 == 1)
                result |= FlopBoard.CardsAreInARow1Gap;

            // The gap pairs (1,3), (3,1) and (2,2) set this flag. The pair (2,2) also got
            // TwoCardsAreGapped above.
            if (gap1 == 1 && gap2 == 3 ||
                gap1 == 3 && gap2 == 1 ||
                gap1 == 2 && gap2 == 2)
            {
                result |= FlopBoard.CardsAreInARow2Gap;
            }

            // Gaps (1,1) set this flag in addition to AnyTwoCardsAreConnected from the first test.
            if (gap1 == 1 && gap2 == 1)
                result |= FlopBoard.AllThreeCardsInARow;

            return result;
        }

        /// <summary>
        /// Builds the turn mask from four-card board properties, plus IsFlop2f to tell whether the
        /// turn card made three of one suit.
        /// </summary>
        public static TurnBoard GetTurnMask(Board board)
        {
            TurnBoard result = 0;
            // An empty turn yields the zero mask, before TurnHighCard or TurnCard are read.
            if (board.IsEmptyOnStreet(Streets.Turn))
                return 0;

            result = 0;

            if (board.IsEmptyOnStreet(Streets.Turn))
                return result;

            if (board.IsTurnOverCard)
                result |= TurnBoard.TurnIsAnOverCard;

            // The rank is cast to LabelRank and compared by label. Unlisted ranks set HighCard72.
            switch ((LabelRank)board.TurnHighCard.Rank)
            {
                case LabelRank.T: result |= TurnBoard.HighCardT; break;
                case LabelRank.J: result |= TurnBoard.HighCardJ; break;
                case LabelRank.Q: result |= TurnBoard.HighCardQ; break;

                case LabelRank.K: result |= TurnBoard.HighCardK; break;
                case LabelRank.A: result |= TurnBoard.HighCardA; break;
                case LabelRank._9: result |= TurnBoard.HighCard9; break;
                case LabelRank._8: result |= TurnBoard.HighCard8; break;
                default:
                {
                    result |= TurnBoard.HighCard72;
                    break;
                }
            }

            // The second-card flags are added only when TurnSecondCard is not null. Any rank
            // without its own case sets SecondCard72.
            if (board.TurnSecondCard != null)
            {
                switch ((LabelRank)board.TurnSecondCard.Rank)
                {
                    case LabelRank.T: result |= TurnBoard.SecondCardT; break;
                    case LabelRank.J: result |= TurnBoard.SecondCardJ; break;
                    case LabelRank.Q: result |= TurnBoard.SecondCardQ; break;
                    case LabelRank.K: result |= TurnBoard.SecondCardK; break;
                    case LabelRank._9: result |= TurnBoard.SecondCard9; break;
                    case LabelRank._8: result |= TurnBoard.SecondCard8; break;
                    default:
                    {
                        result |= TurnBoard.SecondCard72;
                        break;
                    }
                }
            }

            // At most one suit flag is set. A board that matches none of the three conditions gets
            // no suit flag at all.
            if (board.IsTurnBoard4f)
                result |= TurnBoard.AllFourCardsOfOneSuit;
            else if (board.IsFlop2f && board.IsTurnBoard3f)
                result |= TurnBoard.TurnIsTheThirdCardOfSuit;

            else if (board.IsTurnBoardRainbow)
                result |= TurnBoard.FourDifferentSuitOnBoard;

            if (board.IsTurnBoard4s)
                result |= TurnBoard.AllFourCardsInRow;

            // Because && binds tighter than ||, this flag is set either when the smallest non-zero
            // gap is 1 or 2, or when all four ranks come from A, 5, 4, 3, 2 and are distinct. For
            // example, A-2-4-5 passes through the second clause.
            if (board.MinNonZeroGapTurn > 0 && board.MinNonZeroGapTurn <= 2
                || board.TurnBoardCards.All(x => x.Rank == (int)LabelRank.A || x.Rank == (int)LabelRank._5
                                                 || x.Rank == (int)LabelRank._4 || x.Rank == (int)LabelRank._3 || x.Rank == (int)LabelRank._2)
                && board.TurnBoardCards.Select(x => x.Rank).ToList().IsDistinct())
                result |= TurnBoard.AtLeast2CardsWith1Gap;

            // This is checked separately from AllFourCardsInRow, so both flags can be set for the
            // same board.
            if (board.IsTurnBoardInARowWith1Gap)
            {
                result |= TurnBoard.AllFourCardsInRowWithGap;
            }

            // The pairing patterns are tested in order and the first match wins. A board matching
            // none of them gets no pairing flag.
            if (board.IsTurnXXYZ) result |= TurnBoard.xxyz;
            else if (board.IsTurnXXYY) result |= TurnBoard.xxyy;
            else if (board.IsTurnXXXY) result |= TurnBoard.xxxy;
            else if (board.IsTurnXXXX) result |= TurnBoard.xxxx;

            // The turn card's own rank is bucketed the same way, with unlisted ranks going to
            // TurnCard72.
            switch ((LabelRank)board.TurnCard.Rank)
            {
                case LabelRank.T:
                    result |= TurnBoard.TurnCardT;
                    break;
                case LabelRank.J:
                    result |= TurnBoard.TurnCardJ;
                    break;
                case LabelRank.Q:
                    result |= TurnBoard.TurnCardQ;
                    break;
                case LabelRank.K:
                    result |= TurnBoard.TurnCardK;
                    break;
                case LabelRank.A:
                    result |= TurnBoard.TurnCardA;
                    break;
                case LabelRank._9:
                    result |= TurnBoard.TurnCard9;
                    break;
                case LabelRank._8:
                    result |= TurnBoard.TurnCard8;
                    break;
                default:
                {
                    result |= TurnBoard.TurnCard72;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the river mask. It reuses flop and turn suit properties to detect a newly made
        /// third card of one suit.
        /// </summary>
        public static RiverBoard GetRiverMask(Board board)
        {
            RiverBoard result = 0;
            // An empty river yields the zero mask, before any river card properties are read.
            if (board.IsEmptyOnStreet(Streets.River))
                return 0;

            result = 0;

            if (board.IsEmptyOnStreet(Streets.River))
                return result;

            // Only the first matching pairing pattern is flagged.
            if (board.IsRiverXXYYZ) result |= RiverBoard.xxyyz;
            else if (board.IsRiverXXXYZ) result |= RiverBoard.xxxyz;
            else if (board.IsRiverXXXYY) result |= RiverBoard.xxxyy;
            else if (board.IsRiverXXXXY) result |= RiverBoard.xxxxy;

            if (board.IsRiverOvercard)
                result |= RiverBoard.RiverIsOvercard;

            // The high-card rank is bucketed by label, and unlisted ranks set HighCard72.
            switch ((LabelRank)board.RiverHighCard.Rank)
            {
                case LabelRank.T:
                    result |= RiverBoard.HighCardT;
                    break;
                case LabelRank.J:
                    result |= RiverBoard.HighCardJ;
                    break;
                case LabelRank.Q:
                    result |= RiverBoard.HighCardQ;
                    break;
                case LabelRank.K:
                    result |= RiverBoard.HighCardK;
                    break;
                case LabelRank.A:
                    result |= RiverBoard.HighCardA;
                    break;
                case LabelRank._9:
                    result |= RiverBoard.HighCard9;
                    break;
                case LabelRank._8:
                    result |= RiverBoard.HighCard8;
                    break;
                default:
                {
                    result |= RiverBoard.HighCard72;
                    break;
                }
            }

            // The five-suited and four-suited tests are independent ifs, not an else-if chain, so
            // each adds its flag whenever its own property is true.
            if (board.IsRiverBoard5f)
                result |= RiverBoard.FiveFlushCardOnBoard;
            if (board.IsRiverBoard4f)
                result |= RiverBoard.FourFlushCardsOnBoard;

            // The flag needs two of a suit on the flop or turn, the turn board not already
            // three-suited, and the river board three-suited. Only then did the river card supply
            // the third suited card.
            if ((board.IsFlop2f || board.IsTurn2f) && !board.IsTurnBoard3f && board.IsRiverBoard3f)
                result |= RiverBoard.ThirdCardToFlush;

            // The straight, four-with-one-gap and four-in-a-row tests are independent, so their
            // flags can combine.
            if (board.IsRiver5s)
                result |= RiverBoard.StraightOnBoard;

            if (board.IsRiverBoardInARowWith1Gap)
                result |= RiverBoard.FourCardInRowWith1Gap;

            if (board.IsRiverBoard4s)
                result |= RiverBoard.FourCardsInARow;

            // The river card's own rank is bucketed, with unlisted ranks going to RiverCard72.
            switch ((LabelRank)board.RiverCard.Rank)
            {
                case LabelRank.T:
                    result |= RiverBoard.RiverCardT;
                    break;
                case LabelRank.J:
                    result |= RiverBoard.RiverCardJ;
                    break;
                case LabelRank.Q:
                    result |= RiverBoard.RiverCardQ;
                    break;
                case LabelRank.K:
                    result |= RiverBoard.RiverCardK;
                    break;
                case LabelRank.A:
                    result |= RiverBoard.RiverCardA;
                    break;
                case LabelRank._9:
                    result |= RiverBoard.RiverCard9;
                    break;
                case LabelRank._8:
                    result |= RiverBoard.RiverCard8;
                    break;
                default:
                {
                    result |= RiverBoard.RiverCard72;
                    break;
                }
            }

            // Unlike the flop and turn second-card groups, this switch runs with no null test on
            // RiverSecondCard. Any rank without its own case sets SecondCard72.
            switch ((LabelRank)board.RiverSecondCard.Rank)
            {
                case LabelRank.T:
                    result |= RiverBoard.SecondCardT;
                    break;
                case LabelRank.J:
                    result |= RiverBoard.SecondCardJ;
                    break;
                case LabelRank.Q:
                    result |= RiverBoard.SecondCardQ;
                    break;
                case LabelRank.K:
                    result |= RiverBoard.SecondCardK;
                    break;
                case LabelRank._9:
                    result |= RiverBoard.SecondCard9;
                    break;
                case LabelRank._8:
                    result |= RiverBoard.SecondCard8;
                    break;
                default:
                {
                    result |= RiverBoard.SecondCard72;
                    break;
                }
            }

            return result;
        }
    }
}
