/*
 * Turns a raw text message about a live PartyPoker table into a Hand for the HUD, or returns null
 * when the message is unusable. OnReceived removes the leading header lines one at a time: a hex
 * window handle, an optional hex sit-out mask and an optional "#Game" line. It parses the rest as
 * a hand history, then applies the sit-out mask and flags the first message seen for each game
 * number. A single lock serializes calls, so the shared set of seen game numbers is checked and
 * updated by one thread at a time.
 */
namespace ZenreVex.Hud
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using global::Common;
    using ZenreVex.Common;
    using Database;
    using ParseAndProcess;
    using Poker;

    public class DynamicHandHelperPartyCaption : IDynamicHandHelper
    {
        private readonly IHeronameProvider heronameProvider;

        private object locker;

        /// <summary>
        /// Game numbers of hands already returned, created with a one-hour span; used so that only
        /// the first message for a game is flagged as the startup hand.
        /// </summary>
        private ExpirableHashSet<long> alreadyReceivedDynamicHands;

        private IRegHelper regHelper;

        public DynamicHandHelperPartyCaption(IRegHelper regHelper)
        {
            this.regHelper = regHelper;
            heronameProvider = HeronameProviderFactory.GetHeronameProvider(Rooms.PartyPoker);
            locker = new object();
            alreadyReceivedDynamicHands = new ExpirableHashSet<long>(TimeSpan.FromHours(1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Hand OnReceived(string msg)
        {
            // The lock covers parsing and the check-then-add on alreadyReceivedDynamicHands, so
            // two messages for the same game can't both be flagged as startup.
            lock (locker)
            {
                try
                {
                    LogSessions.Hud.LogString("PP Dynamic", msg);

                    // Messages without a "Dealt to " line are dropped before any parsing.
                    if (!msg.Contains("Dealt to "))
                        return null;

                    // The HANDLE value is read as hexadecimal. A value that doesn't parse throws,
                    // and the catch below turns that into a null result.
                    var handlePtr = new IntPtr(long.Parse(msg.BetweenFirstAndNext("HANDLE=", "\r\n"), NumberStyles.HexNumber));

                    // =8302Table  7652164=\r\n
                    msg = msg.FromFirstToEnd("\r\n");

                    string sitoutStr = null;

                    // SITOUT=498  (Player3=Error, Player1=Success, Player2=8 ???)
                    if (msg.StartsWith("SITOUT"))
                    {
                        sitoutStr = msg.BetweenFirstAndNext("SITOUT=", "\r\n");
                        msg = msg.FromFirstToEnd("\r\n");
                    }

                    if (msg.StartsWith("#Game"))
                        msg = msg.FromFirstToEnd("\r\n");

                    var hand = Hand.FromHandHistory(msg, null, regHelper, Rooms.PartyPoker, true);

                    // A hand is accepted only if at least one player is marked as first to post
                    // the big blind and at least one as first to post the small blind.
                    if (hand == null || !hand.Players.Any(x => x.PostedBigBlindFirst) || !hand.Players.Any(x => x.PostedSmallBlindFirst))
                        return null;

                    hand.IsDynamic = true;
                    hand.TableHwnd = handlePtr;
                    // The hand counts as initial when no action has been recorded on it yet.
                    hand.IsInInitialState = !hand.GetAllActions().Any();

                    if (hand.Heroname == null)
                        hand.Heroname = heronameProvider.GetHeroname();

                    if (sitoutStr != null)
                    {
                        // The mask is tested for each seat index i from 0 to TableSize - 1. A
                        // nonzero bit applies to the player in seat i + 1, and empty seats are
                        // skipped.
                        var sitOutInt = int.Parse(sitoutStr, NumberStyles.HexNumber);

                        for (int i = 0; i < hand.TableSize; ++i)
                            if (sitOutInt.GetBits(1, i) > 0)
                            {
                                // In tournaments a flagged player stays in the hand, marked as
                                // sitting out. In cash games the player is removed, but only if
                                // they have no action on any street.
                                if (hand.IsTourney)
                                {
                                    var player1 = hand.Players.FirstOrDefault(x => x.SeatNmb == i + 1);

                                    if (player1 == null)
                                        continue;

                                    player1.IsSittingOut = true;
                                }
                                else
                                {
                                    var player = hand.Players.FirstOrDefault(x => x.SeatNmb == i + 1);
                                    if (player != null && !hand.StreetDatas.Any(x => x.Actions.Any(y => y.Nickname == player.Nickname)))
                                        hand.Players.Remove(player);
                                }
                            }

                    }

                    hand.SideSoftware = SideSoftware.PartyCaption;

                    // The first message for a game number marks the hand as startup and records
                    // the number. Later messages for that game are returned unflagged while the
                    // number is still in the set.
                    if (!alreadyReceivedDynamicHands.Contains(hand.GameNumber))
                    {
                        hand.IsStartupDynamicHand = true;
                        alreadyReceivedDynamicHands.AddExpirable(hand.GameNumber);
                    }

                    return hand;
                }
                catch (Exception e)
                {
                    // Any failure is logged together with the message text, which may already have
                    // lost its header lines, and is swallowed, giving the same null as a rejected
                    // message.
                    LogSessions.Hud.LogExceptionUnique("in HandBuilderPartyCaption.OnmsgReceived\n" + msg, e);
                    return null;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHandDynamicId(string msg)
        {
            // The id is the first element of msg.GetStrokes(), so messages sharing that leading
            // part share an id.
            return msg.GetStrokes()[0];
        }
    }
}
