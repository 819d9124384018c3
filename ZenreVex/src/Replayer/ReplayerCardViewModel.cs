/*
 * Holds a card value with its on-screen rectangle and a hidden flag, as plain settable properties.
 */
using System.Windows;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
    public class ReplayerCardViewModel : ObservableObject
    {
        public Rect Bounds { get; set; }
        public bool IsHidden { get; set; }
        public Card Card { get; set; }
    }
}
