using System;
using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// A hand as read from its text, before it is processed; what the text doesn't show stays
    /// null.
    /// </summary>
    public class HandParseResult
    {
        public Rooms Room;
        public long GameNumber;
        public DateTime? DatePlayed;
        public string TableName;
        public int? TableNumber;
        public int? TableSize;
        public int? ButtonSeatNmb;
        public Currencies? Currency;
        public double? SBAmount;
        public double? BBAmount;
        public double? Ante;
        public double? Rake;
        public string HeroName;
        public bool IsOmaha;
        public bool IsLimit;
        public bool IsPotLimit;
        public bool IsZoom;
        public bool IsCap;
        /// <summary>Null for a cash game.</summary>
        public TournamentParsedData TournamentInfo;
        public List<PlayerParsedData> PlayersParseData = new List<PlayerParsedData>();
        public List<StreetData> StreetDatas = new List<StreetData>();
    }
}
