/*
 * A WPF control that plays a staged opening animation for a popup of add buttons. When the root
 * border loads, every part is hidden except the popup, and the grid grows from half width and
 * slides up. When the slide ends, the close button and caption fade in and five buttons slide in
 * from the left one after another. mNeedClose stays set while this runs and is cleared when the
 * last button finishes or when the popup turns out to be closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Common;
using MaterialDalronexDesign;

namespace ZenreVex.PopupHudEditor
{
	public partial class StatPageStartingDialogView : UserControl
	{
		private const int SLIDE_DURATION = 150;
		private const int DURATION_OPACITY = 100;

		/// <summary>
		/// While true, ButtonAdd_OnClick does nothing, so the popup cannot be toggled
		/// mid-animation.
		/// </summary>
		private bool mNeedClose;
		private CreateTableCommandParameter mCreateTableCommandParameter;

		public StatPageStartingDialogView()
		{
			InitializeComponent();
		}

		public CreateTableCommandParameter CreateTableCommandParameter
		{
			get => mCreateTableCommandParameter;
			set => mCreateTableCommandParameter = value;
		}

		private void RootStatPageDialogViewOnLoaded(object sender, EventArgs e)
		{
			UpdateOpacity(0);
		}

		private void UpdateOpacity(int opacity)
		{
			Popup.Opacity = opacity;
			CloseButton.Opacity = opacity;
			CreateTextBlock.Opacity = opacity;

			ButtonAddTable.Opacity = opacity;
			ButtonAddTabs.Opacity = opacity;
			ButtonAddPreflopDiagram.Opacity = opacity;
			ButtonAddHands.Opacity = opacity;
			ButtonAddNotes.Opacity = opacity;
		}

		private void RootBorderOnLoaded(object sender, EventArgs e)
		{
			mNeedClose = true;
			UpdateOpacity(0);

			// Only the popup is shown at once, so its contents can animate in while they are still
			// transparent.
			Popup.Opacity = 1;

			// The grid starts pushed down by the border height minus 20; for example, a 300 px
			// border starts 280 px low and slides up to 0.
			TranslateTransform tMove = new TranslateTransform(0, RootBorder.ActualHeight - 20);

			TransformGroup group = new TransformGroup();
			group.Children.Add(tMove);

			// Horizontal half-scale centred on the grid, grown to full width over 75 ms before the
			// slide starts.
			ScaleTransform trScale = new ScaleTransform(.5, 1)
			{ CenterX = RootGrid.ActualWidth / 2 };
			group.Children.Add(trScale);

			RootGrid.RenderTransform = group;

			DoubleAnimation showAnimation = new DoubleAnimation(1, (Duration)TimeSpan.FromMilliseconds(75))
			{
				EasingFunction = new ExponentialEase
				{
					EasingMode = EasingMode.EaseInOut,
				},
			};
			showAnimation.Completed += (s2, e2) =>
			{
				// If the popup was closed during the scale, the slide is skipped and the flag is
				// cleared so the add button works again.
				if (!Popup.IsOpen)
				{
					mNeedClose = false;
					return;
				}

				DoubleAnimation moveAnimation = new DoubleAnimation(0, (Duration)TimeSpan.FromMilliseconds(SLIDE_DURATION))
				{
					EasingFunction = new ExponentialEase
					{
						EasingMode = EasingMode.EaseInOut,
					},
				};
				moveAnimation.Completed += Timeline_OnCompleted;
				tMove.BeginAnimation(TranslateTransform.YProperty, moveAnimation);
			};
			trScale.BeginAnimation(ScaleTransform.ScaleXProperty, showAnimation);
		}

		private DoubleAnimation AnimateElementOpacity(UIElement el, int duration, int delay)
		{
			TranslateTransform tMove = new TranslateTransform();

			el.RenderTransform = tMove;
			// Slides the element from 60 px left to its place, starting after the given delay.
			DoubleAnimation animation = new DoubleAnimation(-60, 0, (Duration)TimeSpan.FromMilliseconds(duration));
			animation.BeginTime = TimeSpan.FromMilliseconds(delay);

			DoubleAnimation opacityAnim = new DoubleAnimation(0.0, 1.0,
				(Duration)TimeSpan.FromMilliseconds(duration), FillBehavior.Stop);
			// FillBehavior.Stop drops the animated value at the end, so the final opacity is set
			// here: 1 if the popup is still open, else 0.
			opacityAnim.Completed += (s, e) => el.Opacity = Popup.IsOpen ? 1 : 0;
			opacityAnim.BeginTime = TimeSpan.FromMilliseconds(delay);
			animation.EasingFunction = new ExponentialEase
			{
				EasingMode = EasingMode.EaseOut,
			};
			el.BeginAnimation(OpacityProperty, opacityAnim);
			tMove.BeginAnimation(TranslateTransform.XProperty, animation);

			return opacityAnim;
		}

		private void ButtonAdd_OnClick(object sender, RoutedEventArgs e)
		{
			if (!mNeedClose)
				Popup.IsOpen = !Popup.IsOpen;
		}

		private void ButtonClose_OnClick(object sender, RoutedEventArgs e)
		{
			Popup.IsOpen = false;
		}

		private void CloseMenuButton_OnClick(object sender, RoutedEventArgs e)
		{
			Popup.IsOpen = false;
		}

		private void Timeline_OnCompleted(object sender, EventArgs e)
		{
			if (!Popup.IsOpen)
			{
				mNeedClose = false;
				return;
			}

			CloseButton.AnimateOpacity(1, 75, new ExponentialEase()
			{
				EasingMode = EasingMode.EaseOut,
			}, FillBehavior.Stop, () => CloseButton.Opacity = Popup.IsOpen ? 1 : 0);

			CreateTextBlock.AnimateOpacity(1, 75, new ExponentialEase()
			{
				EasingMode = EasingMode.EaseOut,
			}, FillBehavior.Stop, () => CreateTextBlock.Opacity = Popup.IsOpen ? 1 : 0);

			// Delays step by 100 ms (75 to 475), and each lasts 150 ms, so the last button
			// finishes 625 ms after the slide ends.
			AnimateElementOpacity(ButtonAddTable, 150, 75);
			AnimateElementOpacity(ButtonAddTabs, 150, 175);
			AnimateElementOpacity(ButtonAddPreflopDiagram, 150, 275);
			AnimateElementOpacity(ButtonAddHands, 150, 375);
			var animation = AnimateElementOpacity(ButtonAddNotes, 150, 475);

			// Only the last button's completion ends the sequence and unblocks the add button.
			animation.Completed += (s,a) => mNeedClose = false;
		}
	}
}
