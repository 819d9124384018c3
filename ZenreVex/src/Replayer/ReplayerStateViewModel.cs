/*
 * Observable state holding seat states of its own type and a private list of board cards.
 */
using System.Collections.Generic;

using Common;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
    public class ReplayerStateViewModel : ObservableObject
    {
        public List<ReplayerStateViewModel> Seats { get; set; }
        private List<Card> Board { get; set; }
    }
}
