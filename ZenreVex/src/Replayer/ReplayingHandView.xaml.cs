using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Common;

using ZenreVex.Common;

using Gurock.SmartInspect;
using ZenreVex.Config;
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// Interaction logic for ReplayingHandView.xaml
	/// </summary>
	public partial class ReplayingHandView : UserControl
	{
		#region Properties

		/// <summary>
		/// Gets view model associated with this view
		/// </summary>
		public ReplayerHandViewModel ViewModel
		{
			get
			{
				// Direct cast, so a DataContext that is not a ReplayerHandViewModel throws here,
				// while a null DataContext gives null.
				return (ReplayerHandViewModel)this.DataContext;
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Occurs then we need to animate street cards, applies translate to board cards
		/// </summary>
		private void OnStreetCardsAnimated(Streets street)
		{
			try
			{
				if (street == Streets.Flop)
				{
					for (int i = 0; i < 3; ++i)
					{
						var control = BoardCardsItemsControl.ItemContainerGenerator.ContainerFromIndex(i).Cast<UIElement>();
						control.Opacity = 0.0;
						// The card starts hidden at an offset of 0.75 card widths per position to
						// the left and slides to its place. With a width of 80, the third card
						// starts 120 to the left.
						control.AnimateTranslate(-ViewModel.BoardCardWidth * 0.75 * i, 0, 0, 0, EasingMode.EaseOut, EasingMode.EaseOut, 1, duration: 200);
					}
				}
				else
				{
					// The single card for this street sits at index (int)street - 1, which relies
					// on the numeric values of Streets. The container is null if it has not been
					// generated yet, and the catch logs that.
					var control = BoardCardsItemsControl.ItemContainerGenerator.
						ContainerFromIndex((int)street - 1).Cast<UIElement>();
					control.Opacity = 0.0;
					control.AnimateTranslate(-ViewModel.BoardCardWidth * 0.75, 0, 0, 0, EasingMode.EaseOut, EasingMode.EaseOut, 1, duration: 200);
				}
			}
			catch (Exception exc)
			{
				LogSessions.Replayer.LogException("in ReplayingHandView.OnStreetCardsAnimated", exc);
			}
		}

		/// <summary>
		/// Occurs then neeed to unanimate street cards back to default position
		/// </summary>
		private void OnStreetCardsBackAnimated(Streets street)
		{
			if (street == Streets.Flop)
			{
				for (int i = 0; i < 3; ++i)
				{
					var control = BoardCardsItemsControl.ItemContainerGenerator.ContainerFromIndex(i).Cast<UIElement>();
					// Each of the three flop cards gets its own completion callback, so BoardCards
					// is set to null up to three times.
					control.AnimateTranslate(0, 0, -ViewModel.BoardCardWidth * 0.75 * i, 0, EasingMode.EaseOut, EasingMode.EaseOut, 0, () => ViewModel.BoardCards = null, 200, offset: 50);
				}
				return;
			}

			var control2 = BoardCardsItemsControl.ItemContainerGenerator.ContainerFromIndex(
				(int)street - 1).Cast<UIElement>();

			control2.AnimateTranslate(0, 0, -ViewModel.BoardCardWidth * 0.75, 0, EasingMode.EaseOut, EasingMode.EaseOut, 0, () =>
			{
				// Runs when the slide-back finishes and keeps only the cards before this street.
				// For the turn, (int)street - 1 cards are kept, so the card at that index leaves
				// only after it has moved.
				ViewModel.BoardCards = ViewModel.BoardCards.Take((int)street - 1).ToList();
			}, 200, offset: 50);
		}

		#endregion

		/// <summary>
		/// Save replayer width every time then replayer size changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (ReplayerHandViewRootGrid == null)
				return;

			// Width is zero before layout, and saving then would overwrite the stored width.
			if (ReplayerHandViewRootGrid.ActualWidth > 0)
			{
				ConfigReplayer.I.ReplayerWidth = ReplayerHandViewRootGrid.ActualWidth;
				ConfigReplayer.I.Save();
			}
		}

		/// <summary>
		/// Raise PropertyChanged event in viewmodel then DataContext property changed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			if (e.Property.Name == "DataContext")
			{
				// if DataContext changed and ViewModel setted then sibscribe to events
				if (ViewModel != null)
				{
					// Subscriptions are added on every DataContext change and never removed, so
					// the same view model set twice raises each handler twice.
					ViewModel.StreetCardsAnimated += (Streets street) => this.OnStreetCardsAnimated(street);
					ViewModel.StreetCardsBackAnimated += (Streets street) => this.OnStreetCardsBackAnimated(street);
				}
			}
		}
	}
}
