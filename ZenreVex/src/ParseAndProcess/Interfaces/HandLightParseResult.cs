using System;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess.Interfaces
{
    /// <summary>
    /// What a quick look at a hand's first lines tells: which hand it is and when it was played.
    /// </summary>
    public class HandLightParseResult
    {
        public Rooms Room;
        public long GameNumber;
        public DateTime? DatePlayed;
        public bool IsTourney;
    }
}
