using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A hand shown in one line: room and number, date, the hero's cards and the board.
    /// </summary>
    public partial class HandView : UserControl
    {
        public Hand Hand { get; }

        /// <summary>
        /// Null brushes keep the inherited ones.
        /// </summary>
        public HandView(Hand hand, string heroName, Brush background, Brush foreground, bool showHeroCards, bool showBoard)
        {
            InitializeComponent();
            Hand = hand;
            if (background != null)
                RootBorder.Background = background;
            if (foreground != null)
                SummaryText.Foreground = foreground;

            var text = $"{hand}  {hand.DatePlayed:g}";
            var hero = hand.Players.FirstOrDefault(x => x.Nickname == heroName) ?? hand.HeroPlayer;
            if (showHeroCards && hero != null && hero.IsCardsKnown)
                text += $"  {hero.Nickname}: {hero.PocketCards}";
            var board = hand.BoardCards;
            if (showBoard && board.Count > 0)
                text += $"  {Properties.Poker.Board}: {string.Join(" ", board)}";
            SummaryText.Text = text;
        }
    }
}
