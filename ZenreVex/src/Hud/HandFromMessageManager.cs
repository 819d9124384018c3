using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Builds the hand being played on one table from the messages of one side software: the
    /// StartHand of the hand and every action and deal received after it (or early, before it).
    /// Each message gives the hand as it is after that message.
    /// </summary>
    public class HandFromMessageManager
    {
        private readonly object _locker = new object();
        private readonly Rooms _room;
        private readonly SideSoftware _sideSoftware;
        private readonly IHeronameProvider _heronameProvider;
        private readonly ITableTitleDataHelper _tableTitleDataHelper;
        private readonly VerifyTableTitle _verifyTableTitle;

        private StartHandMessageData _startHand;
        private DateTime _datePlayed;
        private List<IDynamicMessageData> _messages;

        /// <summary>
        /// tableTitleDataHelper is null for a room whose table titles are not read.
        /// </summary>
        public HandFromMessageManager(Rooms room, SideSoftware sideSoftware, IHeronameProvider heronameProvider, ITableTitleDataHelper tableTitleDataHelper, VerifyTableTitle verifyTableTitle)
        {
            _room = room;
            _sideSoftware = sideSoftware;
            _heronameProvider = heronameProvider;
            _tableTitleDataHelper = tableTitleDataHelper;
            _verifyTableTitle = verifyTableTitle;
        }

        /// <summary>
        /// The hand after the message, partial and not processed yet. A StartHand starts a new
        /// hand; any other message must be of the hand last started, else it throws.
        /// </summary>
        public Hand GetHand(DynamicMessagesSequence sequence)
        {
            lock (_locker)
            {
                if (sequence.Message is StartHandMessageData startHand)
                {
                    _startHand = startHand;
                    _datePlayed = DateTime.Now;
                    _messages = new List<IDynamicMessageData>();
                    if (sequence.EarlyActions != null)
                        _messages.AddRange(sequence.EarlyActions);
                }
                else
                {
                    if (_startHand == null || _startHand.GameNumber != sequence.GameNumber)
                        throw new InvalidOperationException($"No StartHand received for the game {sequence.GameNumber}");
                    _messages.Add(sequence.Message);
                }

                var hand = new Hand(GetParseResult(sequence.TableTitle), null)
                {
                    IsPartial = true,
                    IsDynamic = true,
                    IsInInitialState = !_messages.OfType<ActionMessageData>().Any(),
                    TableHwnd = sequence.TableHwnd,
                    TableTitle = sequence.TableTitle,
                    SideSoftware = _sideSoftware,
                    DynamicMessage = sequence
                };
                hand.GameTypeOption = ConfigGameTypes.I.GetGameTypeOption(hand) ?? new GameTypeOption();
                return hand;
            }
        }

        /// <summary>
        /// The StartHand gives the players, seats, stacks and positions, the blinds and ante, which
        /// are posted by the players in the blinds' positions and by every player dealt in; the
        /// hero is named in the StartHand or by the room's hero name. The actions follow in the
        /// order received, an action's amount being what it puts into the pot; a deal starts its
        /// street. A title of the form the room's reader takes apart gives the table name and the
        /// game; any other title is the table name.
        /// </summary>
        private HandParseResult GetParseResult(string tableTitle)
        {
            var heroname = _startHand.Heroname ?? _heronameProvider.GetHeroname();
            var titleData = _tableTitleDataHelper != null && _verifyTableTitle.Verify(tableTitle)
                ? _tableTitleDataHelper.GetData(tableTitle)
                : null;

            var result = new HandParseResult
            {
                Room = _room,
                GameNumber = _startHand.GameNumber,
                DatePlayed = _datePlayed,
                TableName = titleData?.TableName ?? tableTitle,
                TableSize = _startHand.TableSize,
                SBAmount = _startHand.SBAmount,
                BBAmount = _startHand.BBAmount,
                Ante = _startHand.Ante,
                HeroName = heroname,
                IsOmaha = titleData?.IsOmaha ?? false,
                IsLimit = titleData?.IsLimit ?? false,
                IsPotLimit = titleData?.IsPotLimit ?? false,
                IsZoom = titleData?.IsZoom ?? false,
                IsCap = titleData?.IsCap ?? false,
                TournamentInfo = titleData?.IsTourney == true ? new TournamentParsedData() : null
            };

            // Heads-up the small blind holds the button.
            var button = _startHand.Players.FirstOrDefault(x => !x.IsSittingOut && x.Position == Positions.BTN)
                         ?? _startHand.Players.FirstOrDefault(x => !x.IsSittingOut && x.Position == Positions.SB);
            result.ButtonSeatNmb = button?.SeatNmb;

            foreach (var player in _startHand.Players)
            {
                var postedSmallBlind = !player.IsSittingOut && player.Position == Positions.SB;
                var postedBigBlind = !player.IsSittingOut && player.Position == Positions.BB;
                result.PlayersParseData.Add(new PlayerParsedData
                {
                    Nickname = player.Nickname,
                    SeatNmb = player.SeatNmb,
                    Stacksize = player.InitialStacksize,
                    IsHero = player.Nickname == heroname,
                    IsSittingOut = player.IsSittingOut,
                    PostedSmallBlind = postedSmallBlind,
                    PostedBigBlind = postedBigBlind,
                    PostedBlind = postedSmallBlind ? _startHand.SBAmount : postedBigBlind ? _startHand.BBAmount : 0,
                    PostedAnte = player.IsSittingOut ? 0 : _startHand.Ante
                });
            }

            var activeNicknames = new HashSet<string>(_startHand.Players.Where(x => !x.IsSittingOut).Select(x => x.Nickname));
            var street = new StreetData { Street = Streets.Preflop };
            result.StreetDatas.Add(street);
            foreach (var message in _messages)
            {
                if (message is DealMessageData deal)
                {
                    // A deal of a street already dealt adds nothing.
                    if (deal.Street <= street.Street)
                        continue;
                    street = new StreetData { Street = deal.Street, Cards = deal.NewBoardCards };
                    result.StreetDatas.Add(street);
                }
                else if (message is ActionMessageData action && activeNicknames.Contains(action.Nickname))
                {
                    street.Actions.Add(new ActionInHand
                    {
                        Nickname = action.Nickname,
                        Type = action.ActionType,
                        Amount = action.BetAmount
                    });
                }
            }

            return result;
        }
    }
}
