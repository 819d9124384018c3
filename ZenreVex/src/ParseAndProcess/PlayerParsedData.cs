using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// A player as read from the hand's text.
    /// </summary>
    public class PlayerParsedData
    {
        public string Nickname;
        public int SeatNmb;
        public double Stacksize;
        public bool IsHero;
        public bool IsSittingOut;
        public bool PostedSmallBlind;
        public bool PostedBigBlind;
        /// <summary>The blinds the player posted; they count toward his preflop bet.</summary>
        public double PostedBlind;
        /// <summary>The antes the player posted; they go to the pot and count toward no bet.</summary>
        public double PostedAnte;
        public List<Card> PocketCards;
        public bool ShowedCards;
        /// <summary>What the player collected from the pot, at showdown or not.</summary>
        public double PotWonAtSd;
        /// <summary>The uncalled part of his bet that came back to him.</summary>
        public double ReturnedBet;
        public TournamentInfo TournamentInfo = new TournamentInfo();
    }
}
