/*
 * Turns separator-delimited text messages about a poker hand into typed objects: the start of a
 * hand with blinds, ante, table size and players; one player's action; or a deal of new board
 * cards. Parse reads the first field to pick the kind of message, then splits the rest on ASCII
 * control characters, and splits each player record on a further separator. The SideSoftware value
 * decides number formats: caption sources send table handles in hex and money as whole hundredths,
 * while others send decimal handles and invariant-culture decimals. A static map from game number
 * to table handle is filled by StartHand and read by Action and Deal, so each hand's StartHand
 * must be parsed first.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Result of an Action message. BetAmount stays 0 for folds, checks and blank amount fields.
    /// </summary>
    public class ActionMessageData : IDynamicMessageData
    {
        public string Nickname;
        public ActionTypes ActionType;
        public double BetAmount;

#region IDynamicMessageData Members

        public DynamicMessageTypes Type { get; set; }
        public long GameNumber { get; set; }
        public IntPtr TableHwnd { get; set; }
        public string OriginalMessage { get; set; }

#endregion

        public override string ToString()
        {
            return string.Format("{0};{1};{2} {3} {4}", GameNumber, TableHwnd, Nickname, ActionType, BetAmount);
        }
    }

    /// <summary>
    /// Result of a Deal message. NewBoardCards holds only the cards added on this street, and stays
    /// empty when the card text is not used.
    /// </summary>
    public class DealMessageData : IDynamicMessageData
    {
        public Streets Street;
        public List<Card> NewBoardCards = new List<Card>();

#region IDynamicMessageData Members

        public DynamicMessageTypes Type { get; set; }
        public long GameNumber { get; set; }
        public IntPtr TableHwnd { get; set; }
        public string OriginalMessage { get; set; }

#endregion

        public override string ToString()
        {
            return string.Format("Deal, {0}, {1}, {2}:{3}", GameNumber, TableHwnd, Street, NewBoardCards?.AggregateToStr(x => x.ToString()));
        }
    }

    /// <summary>
    /// One seat from a StartHand player list. On caption sources InitialStacksize includes the
    /// ante.
    /// </summary>
    public class PlayerMessageData
    {
        public string Nickname;
        public int SeatNmb;
        public Positions Position;
        public double InitialStacksize = 0;
        public bool IsSittingOut;

        public override string ToString()
        {
            // The null argument leaves the sitting-out suffix out for active players.
            return string.Format("{0}, {1}, {2}, {3}{4}", Nickname, SeatNmb, InitialStacksize, Position, IsSittingOut ? ", seating out" : null);
        }
    }

    public class DynamicMessageParser
    {
        private char s1;

        /// <summary>
        /// Splitting is nested three deep: ASCII 31 separates message fields, 30 separates players
        /// inside the player-list field, and 29 separates the values of one player.
        /// </summary>
        private const char StartHandSep = ((char)31);
        private const char PlayerListSpe = ((char)30);
        private const char PlayerInfoSep = ((char)29);

        /// <summary>
        /// Static and shared by all calls, it maps each game number to the table handle from its
        /// StartHand. Dictionary.Add throws if the same game number starts twice, and no entry is
        /// ever removed.
        /// </summary>
        private static Dictionary<long, IntPtr> table_hwnds = new Dictionary<long, IntPtr>();

        public static IDynamicMessageData Parse(string msg, SideSoftware sideSoftware)
        {
            // Only the first field names the kind of message. Unknown names throw
            // ArgumentException from GetMessageType.
            var m = GetMessageType(msg.Split(StartHandSep)[0]);

            if (m == DynamicMessageTypes.StartHand)
            {
                var list = msg.Split(StartHandSep).ToList();

                // Fields are 1 game number, 2 table handle, 3 small blind, 4 big blind, 5 ante and
                // 6 table size. On caption sources the handle "1A2B" gives 6699, and the amount
                // "150" gives 1.5.
                var res = new StartHandMessageData
                {
                    Type = m,
                    GameNumber = Convert.ToInt64(list[1]),
                    TableHwnd = sideSoftware.IsCaption()
                        ? new IntPtr(long.Parse(list[2], NumberStyles.HexNumber))
                        : new IntPtr(long.Parse(list[2])),
                    SBAmount = sideSoftware.IsCaption()
                        ? (list[3].ToInt() / 100.0d)
                        : Convert.ToDouble(list[3], CultureInfo.InvariantCulture),
                    BBAmount = sideSoftware.IsCaption()
                        ? (list[4].ToInt() / 100.0d)
                        : Convert.ToDouble(list[4], CultureInfo.InvariantCulture),
                    Ante = sideSoftware.IsCaption()
                        ? (list[5].ToInt() / 100.0d)
                        : Convert.ToDouble(list[5], CultureInfo.InvariantCulture),
                    TableSize = Convert.ToInt32(list[6]),
                    OriginalMessage = msg
                };

                if (sideSoftware.IsCaption())
                    res.Heroname = list[7];

                // Caption sources put the hero name at index 7, which moves the player list to
                // index 8. Empty entries left by leading or trailing separators are dropped.
                var players = list[sideSoftware.IsCaption() ? 8 : 7]
                    .Split(PlayerListSpe)
                    .Where(x => !string.IsNullOrEmpty(x));

                foreach (var str in players)
                {
                    // A null result (empty seat, short record or caption position -1) is skipped.
                    var player = FillPlayerInfo(str, sideSoftware);
                    if (player != null)
                        res.Players.Add(player);
                }

                // On caption sources the ante is added to every parsed player's stack, so a stack
                // of 9.9 with an ante of 0.1 becomes 10.
                if (sideSoftware.IsCaption() && res.Ante > 0)
                    res.Players.ForEach(x => x.InitialStacksize += res.Ante);

                // The handle is stored before returning so that later Action and Deal messages for
                // this game can find it.
                table_hwnds.Add(res.GameNumber, res.TableHwnd);
                return res;
            }
            else if (m == DynamicMessageTypes.Action)
            {
                // Fields are 1 game number, 2 nickname, 3 action code and 4 amount.
                var res = new ActionMessageData
                {
                    Type = m,
                    GameNumber = Convert.ToInt64(msg.Split(StartHandSep)[1]),
                    Nickname = msg.Split(StartHandSep)[2],
                    ActionType = GetActionType(msg.Split(StartHandSep)[3]),
                    OriginalMessage = msg
                };

                if (string.IsNullOrWhiteSpace(res.Nickname))
                    throw new InvalidDataException(
                        $"Can't read nickname from dynamic action message = '{msg}'");

                // The handle is not in the message itself; it is looked up from this game's
                // StartHand.
                res.TableHwnd = table_hwnds.GetValue(res.GameNumber);

                // Folds and checks carry no amount. For other actions a blank field means 0, and
                // the caption amount "250" becomes 2.5.
                if (res.ActionType != ActionTypes.Fold
                    && res.ActionType != ActionTypes.Check)
                    res.BetAmount = string.IsNullOrWhiteSpace(msg.Split(StartHandSep)[4]) 
                        ? 0
                        : sideSoftware.IsCaption() 
                        ? (msg.Split(StartHandSep)[4].ToInt() / 100.0d) 
                        : Convert.ToDouble(msg.Split(StartHandSep)[4], CultureInfo.InvariantCulture);

                return res;
            }
            else if (m == DynamicMessageTypes.Deal)
            {
                // Field 2 is a street number shifted by two, so "1" becomes (Streets)3. The card
                // text starts at field 3.
                var res = new DealMessageData
                {
                    Type = m,
                    GameNumber = Convert.ToInt64(msg.Split(StartHandSep)[1]),
                    Street = (Streets)Convert.ToInt32(msg.Split(StartHandSep)[2]) + 2,
                    OriginalMessage = msg
                };

                res.TableHwnd = table_hwnds.GetValue(res.GameNumber);
                var list = msg.Split(StartHandSep).ToList();

                string sandwitchs = null;

                // Every card field is trimmed and joined into one string. The string stays null
                // when the message has nothing after the street field.
                for (int i = 3; i < list.Count; i++)
                    sandwitchs += list[i].Trim();

                if ((sideSoftware == SideSoftware.PacificCaption || sideSoftware == SideSoftware.FullTiltCaption))
                {
                    sandwitchs = res.Street == Streets.Flop ? "AsAdAh" : (res.Street == Streets.Turn ? "Ac" : "2c");
                }
                else if (sideSoftware == SideSoftware.WPNTools &&
                         sandwitchs != null)
                {
                    // A ten arrives as "10". Replacing it with "T" gives every card two
                    // characters, so "10hJs" becomes "ThJs".
                    sandwitchs = sandwitchs.Replace("10", "T");
                }

                // The card text is parsed only when it is a single card (length 2) or the street
                // is the flop. Any other length leaves NewBoardCards empty.
                if (sandwitchs != null && (sandwitchs.Length == 2 || res.Street == Streets.Flop))
                {
                    var cards = sandwitchs
                        .Trim().Remove("\0").GetCards();

                    if (cards?.Count > 0)
                        res.NewBoardCards.AddRange(cards);
                }
                return res;
            }
            else
                throw new NotSupportedException();
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Any other text throws ArgumentException carrying
        /// that text.
        /// </summary>
        public static DynamicMessageTypes GetMessageType(string stroke)
        {
            switch (stroke)
            {
                case "StartHand":
                    return DynamicMessageTypes.StartHand;
                case "Action":
                    return DynamicMessageTypes.Action;
                case "Deal":
                    return DynamicMessageTypes.Deal;
                default:
                    throw new ArgumentException(stroke);
            }
        }

        /// <summary>
        /// A record holds 0 zero-based seat, 1 nickname, 2 stack, 3 position and 4 status. It
        /// returns null for "EmptySeat", for records with three or four values, and for position
        /// "-1" on caption sources. A two-value record gives a sitting-out player with only a seat
        /// and a nickname.
        /// </summary>
        private static PlayerMessageData FillPlayerInfo(string str, SideSoftware sideSoftware)
        {
            var splits = str.Split(PlayerInfoSep).ToList();
            var res = new PlayerMessageData
            {
                SeatNmb = splits[0].ToInt() + 1
            };
            if (splits[1] == "EmptySeat")
                return null;
            res.Nickname = splits[1];
            if (splits.Count == 2)
            {
                res.IsSittingOut = true;
                return res;
            }
            if (splits.Count < 5)
                return null;
            res.InitialStacksize = sideSoftware.IsCaption() ? splits[2].ToInt() / 100.0d : Convert.ToDouble(splits[2], CultureInfo.InvariantCulture);
            if (sideSoftware.IsCaption() && splits[3] == "-1")
                return null;
            res.Position = GetPosition(splits[3]);
            // A status value containing the digit 1 anywhere means active. Any other value marks
            // the player as sitting out.
            res.IsSittingOut = !splits[4].Contains("1");
            // A blank nickname is allowed only for a sitting-out player.
            if (string.IsNullOrWhiteSpace(res.Nickname) && !res.IsSittingOut)
                throw new InvalidDataException($"Can't read nickname from dynamic message stroke = '{str}'");
            return res;
        }

        /// <summary>
        /// The codes are powers of two. A lone NUL character and "1" both mean fold, and unknown
        /// codes throw.
        /// </summary>
        private static ActionTypes GetActionType(string action)
        {
            switch (action)
            {
                case "\0":
                case "1":
                    return ActionTypes.Fold;
                case "2":
                    return ActionTypes.Call;
                case "4":
                    return ActionTypes.Raise;
                case "8":
                    return ActionTypes.Check;
                case "16":
                    return ActionTypes.Bet;
                default:
                    throw new ArgumentException($"in getActionType");
            }
        }

        /// <summary>
        /// The number is used as a bit index into a flag value, so "3" yields (Positions)8.
        /// </summary>
        private static Positions GetPosition(string position)
        {
            return (Positions)(1 << position.ToInt());
        }


    }


    /// <summary>
    /// Result of a StartHand message. Heroname is set only on caption sources, and Players keeps
    /// the message order minus the skipped seats.
    /// </summary>
    public class StartHandMessageData : IDynamicMessageData
    {
        public double SBAmount;
        public double BBAmount;
        public double Ante;
        public int TableSize;
        public string Heroname;
        public List<PlayerMessageData> Players = new List<PlayerMessageData>();

#region IDynamicMessageData Members

        public DynamicMessageTypes Type { get; set; }
        public long GameNumber { get; set; }
        public IntPtr TableHwnd { get; set; }
        public string OriginalMessage { get; set; }

#endregion

        public override string ToString()
        {
            // The big blind is printed before the small blind, and the null argument leaves out
            // the ante part when there is no ante.
            return string.Format("StartHand, {0}, {1}, {2}/{3}{4}, {5}max, {6}\n{7}",
                GameNumber, TableHwnd, BBAmount, SBAmount,
                Ante > 0 ? $" ante {Ante}" : null,
                TableSize, Heroname, Players.AggregateToStr(x => x.ToString(), "\n"));
        }
    }

    /// <summary>
    /// Holds only the shared IDynamicMessageData fields, with nothing of its own.
    /// </summary>
    public class DynamicHandHistoryMessageData : IDynamicMessageData
    {
        #region IDynamicMessageData Members

        public DynamicMessageTypes Type { get; set; }
        public long GameNumber { get; set; }
        public IntPtr TableHwnd { get; set; }
        public string OriginalMessage { get; set; }

        #endregion
    }
}
