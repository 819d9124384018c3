using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ZenreVex.Replayer.Chips
{
	/// <summary>
	/// Draws heaps of chips side by side, each heap a pile of its chips.
	/// </summary>
	public class ChipsView : StackPanel
	{
		/// <summary>
		/// A change to either property rebuilds every ellipse from scratch.
		/// </summary>
		public static readonly DependencyProperty ChipsProperty = DependencyProperty.Register("Chips", typeof(List<List<ReplayerChip>>), typeof(ChipsView),
			new PropertyMetadata(null, (d, e) => ((ChipsView)d).Draw()));

		public static readonly DependencyProperty ChipWidthProperty = DependencyProperty.Register("ChipWidth", typeof(double), typeof(ChipsView),
			new PropertyMetadata(10d, (d, e) => ((ChipsView)d).Draw()));

		public ChipsView()
		{
			Orientation = Orientation.Horizontal;
			VerticalAlignment = VerticalAlignment.Bottom;
		}

		public List<List<ReplayerChip>> Chips
		{
			get => (List<List<ReplayerChip>>)GetValue(ChipsProperty);
			set => SetValue(ChipsProperty, value);
		}

		public double ChipWidth
		{
			get => (double)GetValue(ChipWidthProperty);
			set => SetValue(ChipWidthProperty, value);
		}

		private void Draw()
		{
			Children.Clear();
			if (Chips == null)
				return;

			foreach (var heap in Chips)
			{
				// The right margin leaves a gap of a tenth of a chip's width between heaps.
				var pile = new StackPanel { VerticalAlignment = VerticalAlignment.Bottom, Margin = new Thickness(0, 0, ChipWidth * 0.1, 0) };
				// In a vertical StackPanel the first child is on top, so reversing puts the heap's
				// first chip at the bottom.
				foreach (var chip in Enumerable.Reverse(heap))
				{
					// The negative top margin overlaps each chip with the one above. At width 10 a
					// chip is 3.5 high and overlaps by 1.5. A colour BrushConverter can't read
					// throws.
					pile.Children.Add(new Ellipse
					{
						Width = ChipWidth,
						Height = ChipWidth * 0.35,
						Margin = new Thickness(0, -ChipWidth * 0.15, 0, 0),
						Fill = (Brush)new BrushConverter().ConvertFromString(chip.Color),
						Stroke = Brushes.WhiteSmoke,
						StrokeThickness = 1
					});
				}
				Children.Add(pile);
			}
		}
	}
}
