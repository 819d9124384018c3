/*
 * A button toggles a popup, and each opening plays a staged reveal. First the content widens from
 * half width, then it slides up into place. Then the close button, the caption and ten add buttons
 * fade in one after another. The shared isOpening flag makes clicks ignored while this sequence
 * runs. It is cleared when the last button's fade ends, or when a stage finds the popup already
 * closed. Closing hides every tool again through SetToolsOpacity.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Common;

namespace ZenreVex.FilterEditor
{
	/// <summary>
	/// Interaction logic for FilterActionAddButton.xaml
	/// </summary>
	public partial class FilterActionAddButton : UserControl
	{
		/// <summary>
		/// Both constants are used only as millisecond durations and delays: 100 and 50 ms.
		/// </summary>
		private const int defaultButtonWidth = 100;
		private const int defaultButtonHeight = 50;

		private void OnButtonClick(object sender, RoutedEventArgs e)
		{
			// A click during the opening sequence is dropped, so the popup cannot be toggled while
			// it animates.
			if (!isOpening)
				Popup.IsOpen = !Popup.IsOpen;
		}

		private void CloseButton_OnClick(object sender, RoutedEventArgs e)
		{
			Popup.IsOpen = false;
		}

		private void ClosePopup_OnClick(object sender, RoutedEventArgs e)
		{
			Popup.IsOpen = false;
		}

		#region animations

		/// <summary>
		/// The grid starts shifted down by RootBorder height minus 20 and squeezed to half width
		/// around its centre. ScaleX grows from 0.5 to 1 in 50 ms.
		/// </summary>
		private void Popup_OnOpened(object sender, EventArgs eventArgs)
		{
			isOpening = true;
			SetToolsOpacity(0);

			Popup.Opacity = 1;

			var tMove = new TranslateTransform(0d, RootBorder.ActualHeight - 20);

			TransformGroup tGroup = new TransformGroup();
			tGroup.Children.Add(tMove);

			ScaleTransform scaleTransform = new ScaleTransform(0.5, 1) { CenterX = RootGrid.ActualWidth / 2 };
			tGroup.Children.Add(scaleTransform);

			RootGrid.RenderTransform = tGroup;

			DoubleAnimation a = new DoubleAnimation(1, TimeSpan.FromMilliseconds(defaultButtonHeight))
			{
				EasingFunction = new ExponentialEase()
				{
					EasingMode = EasingMode.EaseInOut
				}
			};

			// The slide starts only after the widening ends, so the two stages run in sequence
			// rather than together.
			a.Completed += (s2, e2) => 
			{
				// If the popup closed during the first stage, the sequence stops here and clicks
				// are allowed again.
				if (!Popup.IsOpen)
				{
					isOpening = false;
					return;
				}

				// The slide moves Y back from the shifted offset to 0 over 100 ms.
				DoubleAnimation a2 = new DoubleAnimation(0, TimeSpan.FromMilliseconds(defaultButtonWidth))
				{
					EasingFunction = new ExponentialEase()
					{
						EasingMode = EasingMode.EaseInOut
					}
				};

				a2.Completed += RootAppearedAnimationCompleted;

				tMove.BeginAnimation(TranslateTransform.YProperty, a2);
			};

			scaleTransform.BeginAnimation(ScaleTransform.ScaleXProperty, a);
		}

		/// <summary>
		/// Runs after the slide. Both AnimateOpacity calls use FillBehavior.Stop, so their
		/// callbacks set the final opacity: 1 if the popup is still open, otherwise 0.
		/// </summary>
		private void RootAppearedAnimationCompleted(object s, EventArgs e)
		{
			if (!Popup.IsOpen)
			{
				isOpening = false;
				return;
			}

			CloseButton.AnimateOpacity(1, defaultButtonHeight, new ExponentialEase() { EasingMode = EasingMode.EaseOut }, FillBehavior.Stop, () => CloseButton.Opacity = Popup.IsOpen ? 1 : 0, 0);
			CreateTextBlock.AnimateOpacity(1, defaultButtonHeight, new ExponentialEase() { EasingMode = EasingMode.EaseOut }, FillBehavior.Stop, () => CreateTextBlock.Opacity = Popup.IsOpen ? 1 : 0, 0);
			// Button k starts at 50·k ms and lasts 100 ms, so AddButton10 starts at 500 ms and
			// ends at 600 ms.
			FadeInAnimation(AddButton1, defaultButtonWidth, defaultButtonHeight);
			FadeInAnimation(AddButton2, defaultButtonWidth, defaultButtonHeight * 2);
			FadeInAnimation(AddButton3, defaultButtonWidth, defaultButtonHeight * 3);
			FadeInAnimation(AddButton4, defaultButtonWidth, defaultButtonHeight * 4);
			FadeInAnimation(AddButton5, defaultButtonWidth, defaultButtonHeight * 5);
			FadeInAnimation(AddButton6, defaultButtonWidth, defaultButtonHeight * 6);
			FadeInAnimation(AddButton7, defaultButtonWidth, defaultButtonHeight * 7);
			FadeInAnimation(AddButton8, defaultButtonWidth, defaultButtonHeight * 8);
			FadeInAnimation(AddButton9, defaultButtonWidth, defaultButtonHeight * 9);
			// Only the last button's fade releases the click block.
			FadeInAnimation(AddButton10, defaultButtonWidth, defaultButtonHeight * 10).Completed += (sender, args) =>
			{
				isOpening = false;
			};
		}

		/// <summary>
		/// Returns the opacity animation so the caller can hook its Completed event.
		/// </summary>
		private DoubleAnimation FadeInAnimation(UIElement el, int durationInMilliSeconds, int startTimeInMilliSeconds)
		{
			TranslateTransform transform = new TranslateTransform();
			el.RenderTransform = transform;

			// The -20 offset keeps its end value after finishing, because FillBehavior is not set
			// on this animation.
			DoubleAnimation animation = new DoubleAnimation(0, -20, TimeSpan.FromMilliseconds(durationInMilliSeconds))
			{
				BeginTime = TimeSpan.FromMilliseconds(startTimeInMilliSeconds),
				EasingFunction = new ExponentialEase()
				{
					EasingMode = EasingMode.EaseOut
				}
			};

			transform.BeginAnimation(TranslateTransform.YProperty, animation);

			// FillBehavior.Stop drops the animated value at the end, so the Completed handler must
			// set the opacity itself.
			DoubleAnimation animationOpacity = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(durationInMilliSeconds), FillBehavior.Stop)
			{
				BeginTime = TimeSpan.FromMilliseconds(startTimeInMilliSeconds),
				EasingFunction = new ExponentialEase()
				{
					EasingMode = EasingMode.EaseOut
				}
			};
			animationOpacity.Completed += (s, e) => { el.Opacity = Popup.IsOpen ? 1 : 0; };
			el.BeginAnimation(UIElement.OpacityProperty, animationOpacity);

			return animationOpacity;
		}

		/// <summary>
		/// Called with 0 on open and on close, so every tool starts hidden before the next reveal.
		/// </summary>
		private void SetToolsOpacity(int opacity)
		{
			CloseButton.Opacity = opacity;
			CreateTextBlock.Opacity = opacity;
			foreach (FrameworkElement element in AddButtonsGrid.Children)
			{
				element.Opacity = 0;
			}
			Popup.Opacity = opacity;
		}

		#endregion

		public FilterActionAddButton()
		{
			InitializeComponent();
			Popup.Opened += Popup_OnOpened;
		}

		/// <summary>
		/// Set when the popup opens. It is cleared by the early exits or by the final fade.
		/// </summary>
		private bool isOpening = false;

		private void Popup_OnClosed(object sender, EventArgs e)
		{
			SetToolsOpacity(0);
		}
	}
}
