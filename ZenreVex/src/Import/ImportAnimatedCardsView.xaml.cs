using System;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ZenreVex.Import
{
    /// <summary>
    /// Two cards on the main window that rock gently, side by side, while the program runs.
    /// </summary>
    public partial class ImportAnimatedCardsView
    {
        public ImportAnimatedCardsView()
        {
            InitializeComponent();
            Rock(FirstCard, -8);
            Rock(SecondCard, 8);
        }

        private static void Rock(System.Windows.Shapes.Rectangle card, double angle)
        {
            var rotation = new RotateTransform(0, card.Width / 2, card.Height);
            card.RenderTransform = rotation;
            rotation.BeginAnimation(RotateTransform.AngleProperty, new DoubleAnimation(0, angle, TimeSpan.FromSeconds(2))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            });
        }
    }
}
