/*
 * Extends the base player reading for strokes where a big blind is posted. When the base reader
 * finds no player and the hand has no big blind amount yet, it looks for "posts big blind" in the
 * current stroke, stores the amount on the hand, and builds a player for that poster. The new
 * player is seated after the small blind poster and added to both player lists, and their order is
 * then restored.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public class PacificStrokesReader : StrokesReader
    {
        public PacificStrokesReader(List<string> strokes, HandParseResult handParseResult)
            : base(strokes, handParseResult)
        {
        }

        public PacificStrokesReader(List<string> strokes)
            : base(strokes)
        {
        }

        public override PlayerParsedData ReadPlayer()
        {
            PlayerParsedData playerData = base.ReadPlayer();
            if (playerData != null) return playerData;

            if (HandParseResult.BBAmount == null)
            {
                int strokeBBPos = CurrentStroke.IndexOf("posts big blind", StringComparison.Ordinal);
                if (strokeBBPos != -1)
                {
                    // The amount starts one character past the phrase, skipping the separating
                    // space.
                    HandParseResult.BBAmount = Current.SkipTo(strokeBBPos + "posts big blind".Length + 1).ReadDouble();
                    // The nickname is the text before the phrase minus its trailing space, and the
                    // stack is set to 100 big blinds.
                    var playerWithBB = new PlayerParsedData
                    {
                        Nickname = CurrentStroke.Substring(0, CurrentStroke.IndexOf("posts big blind", StringComparison.Ordinal) - 1),
                        Stacksize = HandParseResult.BBAmount.Value*100,
                    };
                    playerData = playerWithBB;

                    // A small blind poster must already be listed, because First throws when none
                    // matches.
                    int seatNumber = PlayersSorted
                        .First(x => x.PostedSmallBlind == true)
                        .SeatNmb + 1;

                    // Past the table size (10 when unknown) the seat wraps to 1; for example,
                    // small blind at seat 6 on a 6-seat table gives 7, then 1.
                    if (seatNumber > (HandParseResult.TableSize ?? 10))
                        seatNumber = 1;

                    playerData.SeatNmb = seatNumber;
                    playerData.PostedBigBlind = true;

                    PlayersSorted.Add(playerData);
                    PlayersSorted.SortBy(x => -x.Nickname.Length);

                    HandParseResult.PlayersParseData.Add(playerData);
                    HandParseResult.PlayersParseData.SortBy(x => x.SeatNmb);

                    Current.SkipTo(playerData.Nickname.Length);
                    return playerData;
                }
            }
            // Null when the stroke has no big blind post or the amount is already known.
            return null;
        }
    }
}
