using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Poker;

namespace ZenreVex
{
    public class DrawEvaluate_Holdem : IDrawEvaluate
    {
		List<Card> heroCards;
		List<Card> boardCards;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawEvaluate_Holdem(List<Card> heroCards, List<Card> boardCards)
		{
			this.heroCards = heroCards;
			this.boardCards = boardCards;
		}

		/// <summary>
		/// Detect draws in holdem
		/// </summary>
		/// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawEvaluationResult Evaluate()
		{
			DrawEvaluationResult res = default(DrawEvaluationResult);

			//no draw on the river
			if (this.boardCards.Count >= 5)
				return res;

			var board = this.boardCards.GetSuitStr();
			var hand = this.heroCards.GetSuitStr();
			
			//Проверка не совпадает ли масть на борде и масть в руке. Это будет использоваться ниже для флеш дро
			//если есть совпадение, дальше проверяем не является ли наличие флеш дро бэкдором или обычным Flush Draw
			//для этого считаем сколько карт входящих во флеш дро на руке и на доске
			//два - наличие флеш дро; один - наличие бэкдор дро
			
			if (this.heroCards.IsSuit())
			{
				// Suited hole cards need two more of that suit on the board for a flush draw, and
				// one more for a backdoor.
				int flushDrawCardsCount = board.CountOf(hand.First());
				if (flushDrawCardsCount == 2)
				{
					res.FlushDraw = true;
				} 
				else if (flushDrawCardsCount == 1)
				{
					res.Backdoor = true;
				}
				res.AhighInFDro = this.heroCards.SingleOrDefault(c => c.Rank == 14) != null;
			}
			else
			{
				//одна карта руки и три карты той же масти на борде
				foreach (var heroSuit in hand)
				{
					// With unsuited hole cards, one of them plus three board cards of its suit
					// makes four to a flush.
					if (board.CountOf(heroSuit) == 3)
					{
						res.FlushDraw = true;
						res.AhighInFDro = this.heroCards.SingleOrDefault(c => c.Rank == 14 && c.Suit.ToAbbreviation().Equals(heroSuit.ToString())) != null;
					}
				}
			}

			var handValues = this.heroCards.Select(card => card.Rank).ToList();
			var boardValues = this.boardCards.Select(card => card.Rank).ToList();

			#region Find Straight Draw / Backdoor

			//Проверка наличия пары на доске исключая пары на аутах
			
			var intersection = boardValues.Intersect(handValues).ToList();
			// Paired hole cards that match the board, or two hole ranks on the board, leave
			// straight draws unchecked and return only the flush flags.
			if (intersection.Count >= 2 || this.heroCards.IsPair() && intersection.Count == 1)
				return res;

			//обе карты руки вместе с двумя картами борда
			if (intersection.Count == 0)
			{
				var wheelOutValue = 0;

				// Each pair of board ranks is tested with both hole cards, making four ranks. A
				// two-sided draw wins right away.
				foreach (var boardPair in boardValues.GetCombo(2))
				{
					var evalRes = this.Eval(boardPair.Union(handValues).ToList());

					if (evalRes.StraightDraw)
					{
						res.StraightDraw = true;
						res.Gutshot = false;

						return res;
					}

					if (!evalRes.Gutshot)
						continue;

					// Two gutshots with different missing ranks give two outs in total, so they
					// count as a straight draw.
					if (wheelOutValue == 0 || wheelOutValue == evalRes.GutshotOut)
						wheelOutValue = evalRes.GutshotOut;
					else
					{
						//два разных аута на гатшот дают стрит дро
						res.StraightDraw = true;
						return res;
					}
				}

				if (wheelOutValue != 0)
					res.Gutshot = true;
			}

			//одна карта руки вместе с тремя картами борда
			var singleCardOutValue = 0;
			// Hole ranks that pair the board are skipped, because they add no new rank to a
			// straight.
			foreach (var heroValue in handValues.Where(card => !intersection.Contains(card)))
			{
				foreach (var boardTriple in boardValues.GetCombo(3))
				{
					var evalRes = this.Eval(boardTriple.Union(new List<int> { heroValue }).ToList());

					if (evalRes.StraightDraw)
					{
						res.StraightDraw = true;
						res.Gutshot = false;
					}

					if (!evalRes.Gutshot)
						continue;

					// The last gutshot rank carries across both hole cards, so two single-card
					// gutshots needing different ranks also become a straight draw.
					if (singleCardOutValue != 0 && singleCardOutValue != evalRes.GutshotOut)
					{
						res.StraightDraw = true;
						return res;
					}

					singleCardOutValue = evalRes.GutshotOut;
				}

				if (singleCardOutValue != 0)
					res.Gutshot = true;
			}
			
			#endregion Find Straight Draw

			return res;
		}


        [MethodImpl(MethodImplOptions.NoInlining)]
        private DrawEvaluationResult Eval(List<int> en)
        {
            DrawEvaluationResult res = default(DrawEvaluationResult);
            int gutShotOut = 0;

            int outs = GetStraightOuts(en, out gutShotOut);
            if (outs == 2)
            {
                res.StraightDraw = true;
                res.Gutshot = false;
            }
            if (outs == 1)
            {
                res.Gutshot = true;
                res.GutshotOut = gutShotOut;
            }

            // An ace also plays low: it is re-evaluated as 1, so A-2-3-4 and similar low runs are
            // found.
            if (!en.Contains(14))
                return res;

            //A also counts as the lowest card
            var lowAceValues = en.ToList();
            lowAceValues.RemoveAll(el => el == 14);
            lowAceValues.Add(1);

            var lowAceRes = this.Eval(lowAceValues);
            // Any draw found with the ace played low replaces the high-ace result. Note that the
            // gutshot rank kept is the one from the high-ace pass.
            if (lowAceRes.StraightDraw)
                return new DrawEvaluationResult { StraightDraw = true };

            if (lowAceRes.Gutshot)
            {
                res.Gutshot = true;
                res.GutshotOut = gutShotOut;
            }

            return res;
        }


        /// <summary>
        /// Calculate a number of cards which pull straight (gutshot or line)
        /// </summary>
        /// <param name="values"></param>
        /// <param name="gutShoutOut"></param>
        /// <returns>2 - straight draw, 1- gutshot, 0 - 0 outs</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetStraightOuts(List<int> values, out int gutShoutOut)
        {
            gutShoutOut = 0;

            //если есть дубликаты в значениях - это не стрит
            if (values.IsDistinct() == false || values.Count != 4)
                return 0; //no straight outs

            int min=0, max=0;

            values.GetMinMax(ref min, ref max);

            //проверяем не стрит ли это
            if (values.IsInARowForDistinct())
            {
                //нет двухсторонеего стрита, есть только до туза включительно вверх или вниз
                if (max == 14 || min == 1)
                {
                   gutShoutOut = max == 14 ? min - 1 : max + 1;
                   return 1; //gutsot
                }

                return 2; //straight draw
            }

            int FlushOuts = 0;

            // Every rank from one below min up to max is tried as a fifth card, kept within 1..14.
            // For example, 5-6-8-9 is completed only by 7.
            for (int i = min-1; i <= max; i++)
            {
                if (i < 15 && i > 0)
                {
                    if (!values.Contains(i))
                    {
                        values.Add(i);
                        
                        if (values.IsInARowForDistinct())
                        {
                            FlushOuts++;
                            gutShoutOut = i;
                        }

                        //важно, т.к. если этот стрит не подошёл, нужно продолжать эвалуацию
                        values.RemoveAt(values.Count - 1);
                    }
                }
            }

            // This fallback catches wheel draws with the ace high, such as A-2-3-5, where the
            // missing rank is 4.
            if (FlushOuts == 0 && max == 14 && min <= 5)
            {
                //проверяем на A2345 A235 A234 A245
                if (values.All(x => x == 3 || x == 4 || x == 2 || x == 5 || x == 14))
                {
                    gutShoutOut = new int[] { 14, 2, 3, 4, 5 }.FirstOrDefault(x => !values.Contains(x));
                    return 1;
                }
                else
                    return 0;
            }
            
            return FlushOuts;
        }
    }
}
