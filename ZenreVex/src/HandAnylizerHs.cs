/*
 * Works out per-street hand-value and board bit masks for each player whose cards are known,
 * stores them by nickname, and then tests hand-strength filters against them. A filter is boolean
 * expression text whose cell keys are replaced by "True" or "False" from per-cell mask checks and
 * then passed to HandStrengthExpressionHelper.Evaluate. A cell matches when, on every street where
 * the filter sets a non-zero mask, the player's mask shares at least one bit with it, for both
 * hand value and board. Compare also yields an Opp flag next to Case for the same filter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.ParseAndProcess;

namespace ZenreVex
{
    public class HandAnylizerHs
    {
        /// <summary>
        /// Keyed by nickname, so a later player with the same nickname overwrites an earlier one.
        /// Only players with known cards get an entry.
        /// </summary>
        readonly Dictionary<string,HandHsMask> handMasks;

        /// <summary>
        /// Works out the mask of every player whose cards are known, for each street the board
        /// reached.
        /// </summary>
        public HandAnylizerHs(Hand hand)
        {
            handMasks = new Dictionary<string, HandHsMask>();
            var board = new Board(hand.BoardCards);

            foreach (var p in hand.Players.Where(x => x.IsCardsKnown))
            {
                var handMask = new HandHsMask();
                // Streets the board never reached leave their masks unset here.
                if (!board.IsEmptyOnStreet(Streets.Flop))
                {
                    handMask.FlopHandValueMask = GetHandValues(Streets.Flop, p, board);
                    handMask.FlopBoardMask = BoardToMaskConverter.GetFlopMask(board);
                }
                if (!board.IsEmptyOnStreet(Streets.Turn))
                {
                    handMask.TurnHandValueMask = GetHandValues(Streets.Turn, p, board);
                    handMask.TurnBoardMask = BoardToMaskConverter.GetTurnMask(board);
                }
                if (!board.IsEmptyOnStreet(Streets.River))
                {
                    handMask.RiverHandValueMask = GetHandValues(Streets.River, p, board);
                    handMask.RiverBoardMask = BoardToMaskConverter.GetRiverMask(board);
                }
                handMasks[p.Nickname] = handMask;
            }
        }

        #region Hs Cell
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaseOpp CheckHandForFilter(HandStrengthProxy hsProxy, string nickname)
        {
            // The dictionary indexer throws KeyNotFoundException when the nickname has no entry,
            // so the caller must pass a player whose cards were known. HitsCase is the variant
            // that accepts a missing entry.
            return Compare(hsProxy, handMasks[nickname]);
        }

        /// <summary>
        /// Определить проходит ли герой по руке в фильтре. Чел прошёл фильтры и базе лежат его PlayerAction
        /// </summary>
        /// <param name="hsProxy"></param>
        /// <param name="nickname"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HitsCase(HandStrengthProxy hsProxy, string nickname)
        {
            // With no mask for the player, the result depends only on the expression text: any
            // non-empty expression counts as a hit and an empty one does not.
            if (!handMasks.TryGetValue(nickname, out HandHsMask handMask))
                return hsProxy.Exression != string.Empty;
            
            return HitCase(hsProxy, handMasks[nickname]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private HandValues GetHandValues(Streets street, PlayerInHand p, Board currentBoard)
        {
            // The constructor only passes players with known cards, so there the evaluator call
            // below always supplies the mask.
            if (p.IsCardsKnown == false)
                return HandValues.UNKNOWN;

            return HandValueEvaluator.GetHandValueMask(p.PocketCards.ListCards, currentBoard, street);
        }
        #endregion

        #region Static methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CaseOpp Compare(HandStrengthProxy hsProxy, HandHsMask handMask)
        {
            string expression;
            string oppExpression;
            bool Case;
            bool opp;
            CaseOpp caseOpp;

            // Both texts start from the same filter and are filled in separately: one with each
            // cell's Case, the other with each cell's Opp.
            expression = hsProxy.Exression;
            oppExpression = hsProxy.Exression;

            foreach (var cell in hsProxy.Cells)
            {
                var compResult = Compare(cell.Value, handMask);
                // String.Replace swaps every occurrence of the key, so the finished text holds
                // only True/False literals and operators.
                expression = expression.Replace(cell.Key, compResult.Case.ToString());

                // For a negated cell that needs a board hit and whose Opp is true, "!key" becomes
                // plain False. In every other case the key gets the cell's Opp value, which leaves
                // "!True" or "!False" where the key was negated.
                if (cell.Value.RequiresBoardHit && oppExpression.Contains("!" + cell.Key) == true && compResult.Opp == true)
                    oppExpression = oppExpression.Replace("!" + cell.Key, false.ToString());
                else
                    oppExpression = oppExpression.Replace(cell.Key, compResult.Opp.ToString());
            }
            // A negated cell whose Opp is true is then read as True rather than negated. For
            // example, "A & !B" with both Opp true and B not needing a board hit goes from "True &
            // !True" to "True & True".
            oppExpression = oppExpression.Replace("!" + bool.TrueString, bool.TrueString);

            //оцениваем выражения в скобках

            Case = HandStrengthExpressionHelper.Evaluate(expression);
            // Opp is never false when Case is true, and the second evaluation is skipped once Case
            // already holds.
            opp = Case || HandStrengthExpressionHelper.Evaluate(oppExpression);

            caseOpp = new CaseOpp();
            caseOpp.Case = Case;
            caseOpp.Opp = opp;

            return caseOpp;
        }


        /// <summary>
        /// Определяем оценивается ли фильтр на истину
        /// </summary>
        /// <param name="hsProxy"></param>
        /// <param name="handMask"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HitCase(HandStrengthProxy hsProxy, HandHsMask handMask)
        {
            string expression = hsProxy.Exression;

            // A null or empty expression sets no condition, so every hand passes.
            if (string.IsNullOrEmpty(expression))
                return true;

            // A single-cell filter is checked directly, with no text substitution or evaluation.
            if (hsProxy.IsSingleCellExpression)
            {
                var cell = hsProxy.Cells.First();

                return HitCase(cell.Value, handMask);
            }
            else
            {
                foreach (var cell in hsProxy.Cells)
                {
                    expression = expression.Replace(cell.Key, HitCase(cell.Value, handMask).ToString());
                }

                return HandStrengthExpressionHelper.Evaluate(expression);
            }
        }

        /// <summary>
        /// Определяем оценивается ли ячейка на истину
        /// </summary>
        /// <param name="filterCellMask"></param>
        /// <param name="handMask"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HitCase(HandStrengthCardCell filterCellMask, HandHsMask handMask)
        {      
            // A zero filter mask leaves that street unconstrained. Otherwise the hand mask must
            // share a bit with it: filter 0b0110 with hand 0b0100 gives 0b0100 and passes, while
            // hand 0b1000 gives 0 and fails. A non-positive AND counts as no overlap.
            if (((filterCellMask.FlopHandValueMask != 0) && ((handMask.FlopHandValueMask & filterCellMask.FlopHandValueMask) <= 0))
                || ((filterCellMask.TurnHandValueMask != 0) && ((handMask.TurnHandValueMask & filterCellMask.TurnHandValueMask) <= 0))
                || ((filterCellMask.RiverHandValueMask != 0) && ((handMask.RiverHandValueMask & filterCellMask.RiverHandValueMask) <= 0)))
                return false;

            return CompareBoard(filterCellMask, handMask);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CaseOpp Compare(HandStrengthCardCell filterCellMask, HandHsMask handMask)
        {
            bool Case;

            // Case uses the same per-street rule as HitCase, written as a conjunction of passes
            // instead of a disjunction of failures.
            if (((filterCellMask.FlopHandValueMask == 0 || (handMask.FlopHandValueMask & filterCellMask.FlopHandValueMask) > 0)
                    && (filterCellMask.TurnHandValueMask == 0 || (handMask.TurnHandValueMask & filterCellMask.TurnHandValueMask) > 0)
                    && (filterCellMask.RiverHandValueMask == 0 || (handMask.RiverHandValueMask & filterCellMask.RiverHandValueMask) > 0)))
            {
                Case = CompareBoard(filterCellMask, handMask);
            }
            else
                Case = false;

            CaseOpp caseOpp = new CaseOpp();
            caseOpp.Case = Case;
            // Even when Case fails, Opp holds if the board masks match and either the cell sets no
            // hand-value mask on any street or the hand has a positive flop hand-value mask.
            caseOpp.Opp = Case ||(((filterCellMask.FlopHandValueMask == 0) && (filterCellMask.TurnHandValueMask == 0) && (filterCellMask.RiverHandValueMask == 0))
                || (handMask.FlopHandValueMask > 0))
                    && CompareBoard(filterCellMask, handMask);

            return caseOpp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CompareBoard(HandStrengthCardCell filterCellMask, HandHsMask handMask)
        {
            // Board masks follow the same rule as hand-value masks: zero means no constraint, and
            // otherwise each constrained street needs at least one shared bit.
            if (((filterCellMask.FlopBoardMask != 0)
                    && ((handMask.FlopBoardMask & filterCellMask.FlopBoardMask) <= 0))
                    || ((filterCellMask.TurnBoardMask != 0)
                    && ((handMask.TurnBoardMask & filterCellMask.TurnBoardMask) <= 0))
                    || ((filterCellMask.RiverBoardMask != 0)
                    && ((handMask.RiverBoardMask & filterCellMask.RiverBoardMask) <= 0)))
                return false; //не прошла доска

            return true;
        }
        #endregion
    }
}
