using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// One betting round: the board cards dealt for it and the actions on it, in order.
    /// </summary>
    public class StreetData
    {
        public Streets Street;
        public List<Card> Cards = new List<Card>();
        public List<ActionInHand> Actions = new List<ActionInHand>();
    }
}
