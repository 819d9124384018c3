/*
 * A WPF seat control for a poker hand replayer that animates chips moving between the seat, its
 * bet spot and the pot, fades cards on a fold, flashes the last action over the nickname and
 * deepens the seat shadow while the seat is active. ConnectEvents, a routed-event handler,
 * subscribes the On… methods to events on the ReplayerSeatViewModel held in DataContext. Each chip
 * handler works out an offset from view-model coordinates and passes it to AnimateTranslate, which
 * runs the slide and the fade. Some completion callbacks then write BetAmount and ChipsAmount back
 * to the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using ZenreVex.Poker;
using ZenreVex.Replayer.Chips;
using Common;
using ZenreVex;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// Interaction logic for ReplayerSeatView.xaml
	/// </summary>
	public partial class ReplayerSeatView : UserControl
	{
		/// <summary>
		/// Durations and delays in milliseconds. ChipsAnimationDurationMs sets both the slide and
		/// the opacity fade in AnimateTranslate.
		/// </summary>
		public int ChipsAnimationDurationMs = 500;
		public int FoldAnimationDurationMs = 500;
		public int ActionAnimationDurationMs = 200;
		public int IsActiveAnimationDurationMs = 200;
		public int ChipsFromPotAtSdAnimDelayMs = 700;
		
		/// <summary>
		/// Used as the BeginTime of the action-text fade-out, so the text stays fully shown for 200
		/// ms during auto play and 1000 ms otherwise.
		/// </summary>
		public int LastActionShowDurationMs
		{
			get
			{
				return ViewModel.ParentHandViewModel.IsAutoPlaying ? 200 : 1000;
			}
		}
		
		/// <summary>
		/// Null when DataContext is not a ReplayerSeatViewModel.
		/// </summary>
		public ReplayerSeatViewModel ViewModel
		{
			get
			{
				return DataContext as ReplayerSeatViewModel;
			}
		}
		
		public FrameworkElement ChipsView
		{
			get
			{
				return ChipsStackPanel;
			}
		}

		/// <summary>
		/// The chips start offset at the seat centre and slide to their rest spot at (0,0) while
		/// fading in to 1. For example, centre (100,200) and chip corner (60,150) give a start
		/// offset of (40,50).
		/// </summary>
		public void OnChipsAnimated()
		{
			double deltaX = ViewModel.SeatBounds.Center.X - ViewModel.ChipsLeftBottomCorner.X;
			double deltaY = ViewModel.SeatBounds.Center.Y - ViewModel.ChipsLeftBottomCorner.Y;
			AnimateTranslate(ChipsView, deltaX, deltaY, 0, 0, EasingMode.EaseOut, EasingMode.EaseInOut, 1, null, true);
		}
		
		/// <summary>
		/// The reverse of OnChipsAnimated: the chips slide from the bet spot to the seat centre and
		/// fade to 0. Then SetBetAmountToZero clears both amounts.
		/// </summary>
		public void OnChipsBackAnimated()
		{
			double deltaX = ViewModel.SeatBounds.Center.X - ViewModel.ChipsLeftBottomCorner.X;
			double deltaY = ViewModel.SeatBounds.Center.Y - ViewModel.ChipsLeftBottomCorner.Y;
			AnimateTranslate(ChipsView, 0, 0, deltaX, deltaY, EasingMode.EaseIn, EasingMode.EaseIn, 0, SetBetAmountToZero, true);
		}
		
		/// <summary>
		/// The chip stack is built from the absolute, rounded delta and shown at full opacity
		/// before it slides to the seat centre and fades out.
		/// </summary>
		public void OnExtraChipsBackAnimated(double deltaChipsAmount, double deltaBetAmount)
		{
			ExtraChips.Content = CreateChipsView(Math.Abs(deltaChipsAmount.Rounded(2)));
			ExtraChips.Opacity = 1;
			Point center = ViewModel.SeatBounds.Center;
			double deltaX = center.X - ViewModel.ChipsLeftBottomCorner.X;
			center = ViewModel.SeatBounds.Center;
			double deltaY = center.Y - ViewModel.ChipsLeftBottomCorner.Y;
			AnimateTranslate(ExtraChips, 0, 0, deltaX, deltaY, EasingMode.EaseIn, EasingMode.EaseIn, 0, null, true);
		}

		/// <summary>
		/// When the slide ends, the absolute deltas are added to the view model, with only the bet
		/// amount rounded. keepOpacity is false, so the fade stops holding, and opacity is then set
		/// to 0 by hand to hide the extra stack.
		/// </summary>
		public void OnExtraChipsAnimated(double deltaChipsAmount, double deltaBetAmount)
		{
			ExtraChips.Content = CreateChipsView(deltaChipsAmount.Rounded(2));
			double deltaX = ViewModel.SeatBounds.Center.X - ViewModel.ChipsLeftBottomCorner.X;
			double deltaY = ViewModel.SeatBounds.Center.Y - ViewModel.ChipsLeftBottomCorner.Y;
			AnimateTranslate(ExtraChips, deltaX, deltaY, 0, 0, EasingMode.EaseOut, EasingMode.EaseIn, 1, delegate { if(ViewModel != null) { ViewModel.BetAmount += Math.Abs(deltaBetAmount.Rounded(2)); ViewModel.ChipsAmount += Math.Abs(deltaChipsAmount); } if(ExtraChips != null) ExtraChips.Opacity = 0; }, false);
		}

		/// <summary>
		/// FillBehavior.Stop drops the transform and opacity animations when they end, so the chips
		/// snap back to the bet spot. By then SetBetAmountToZero has cleared the amounts the stack
		/// is drawn from.
		/// </summary>
		public void OnChipsToPotAnimated(Point potCenter)
		{
			ReplayerSeatViewModel vm = ViewModel;
			if (vm == null)
				return;
			
			AnimateTranslate(ChipsView, 0, 0,
				potCenter.X - vm.ChipsLeftBottomCorner.X,
				potCenter.Y - vm.ChipsLeftBottomCorner.Y,
				EasingMode.EaseInOut, EasingMode.EaseInOut, 0, SetBetAmountToZero, false, 0, FillBehavior.Stop);
		}

		/// <summary>
		/// Opacity is set to 0 first so the chips fade in from 0 as they travel from the pot back
		/// to the bet spot.
		/// </summary>
		public void OnChipsToPotBackAnimated(Point potCenterPoint)
		{
			ChipsView.Opacity = 0;
			double deltaX = -ViewModel.ChipsLeftBottomCorner.X + potCenterPoint.X;
			double deltaY = -ViewModel.ChipsLeftBottomCorner.Y + potCenterPoint.Y;
			AnimateTranslate(ChipsView, deltaX, deltaY, 0, 0, EasingMode.EaseInOut, EasingMode.EaseInOut, 1, null);
		}

		/// <summary>
		/// The active seat's drop shadow grows to blur 15 and depth 5, and an inactive seat's
		/// shrinks to 0.
		/// </summary>
		public void OnIsActiveAnimated()
		{
			if (ViewModel.IsActive)
			{
				SeatShadowEffect.BeginAnimation(DropShadowEffect.BlurRadiusProperty, new DoubleAnimation(15, TimeSpan.FromMilliseconds(IsActiveAnimationDurationMs)));
				SeatShadowEffect.BeginAnimation(DropShadowEffect.ShadowDepthProperty, new DoubleAnimation(5, TimeSpan.FromMilliseconds(IsActiveAnimationDurationMs)));
			}
			else
			{
				SeatShadowEffect.BeginAnimation(DropShadowEffect.BlurRadiusProperty, new DoubleAnimation(0, TimeSpan.FromMilliseconds(IsActiveAnimationDurationMs)));
				SeatShadowEffect.BeginAnimation(DropShadowEffect.ShadowDepthProperty, new DoubleAnimation(0, TimeSpan.FromMilliseconds(IsActiveAnimationDurationMs)));
			}
		}

		/// <summary>
		/// The chips start at the pot's chip start point and slide to the bet spot. An opacityTo of
		/// -1 leaves opacity unanimated.
		/// </summary>
		public void OnChipsToWinnerAnimated(double wonchips, double wonamount)
		{
			Point center;
			double deltaX;
			double deltaY;
			
			center = ViewModel.ParentHandViewModel.PotChipsStartPoint;
			deltaX = center.X - ViewModel.ChipsLeftBottomCorner.X;
			deltaY = ViewModel.ParentHandViewModel.PotChipsStartPoint.Y - ViewModel.ChipsLeftBottomCorner.Y;
			AnimateTranslate(ChipsView, deltaX, deltaY, 0, 0, EasingMode.EaseInOut, EasingMode.EaseInOut, -1, null);
		}

		/// <summary>
		/// Undoes a fold by fading each card group in from 0 to 1 and holding the end value.
		/// </summary>
		public void OnFoldBackAnimated()
		{
			ReplayerSeatViewModel vm = ViewModel;
			if (vm == null)
				return;

			if (vm.HiddenCards != null && vm.HiddenCards.Count > 0)
			{
				HiddenCards.Opacity = 0;
				HiddenCards.AnimateOpacity(1, FoldAnimationDurationMs, null, FillBehavior.HoldEnd, null);
			}

			if (vm.VisibleCards != null)
			{
				VisibleCards.Opacity = 0;
				VisibleCards.AnimateOpacity(1, FoldAnimationDurationMs, null, FillBehavior.HoldEnd, null);
			}
		}

		/// <summary>
		/// Each flag stays true for the length of the fade and is cleared when the fade completes.
		/// FillBehavior.Stop then releases the animated opacity back to the element's local value.
		/// </summary>
		public void OnFoldAnimated()
		{
			ReplayerSeatViewModel vm = ViewModel;
			if (vm == null)
				return;

			if (vm.HiddenCards != null && vm.HiddenCards.Count > 0)
			{
				ViewModel.IsCardsHidden = true;
				HiddenCards.AnimateOpacity(0, FoldAnimationDurationMs, null, FillBehavior.Stop, delegate
				{
					ViewModel.IsCardsHidden = false;
				});
			}

			if (vm.VisibleCards != null && vm.VisibleCards.Count > 0)
			{
				ViewModel.IsCardsVisible = true;
				VisibleCards.AnimateOpacity(0, (int)FoldAnimationDurationMs, null, FillBehavior.Stop, () => ViewModel.IsCardsVisible = false);
			}
		}

		/// <summary>
		/// The nickname is hidden and the action text fades in. Its Completed handler chains the
		/// delayed fade-out that brings the nickname back.
		/// </summary>
		public void OnActionAnimated(ActionTypes actionType)
		{
			DoubleAnimation myDoubleAnimation;
			
			NicknameTextBlock.Opacity = 0;
			
			ActionTextBlock.Text = actionType.ToLongAbbr().ToUpper();
			
			myDoubleAnimation = new DoubleAnimation {
				To = 1,
				Duration = TimeSpan.FromMilliseconds(ActionAnimationDurationMs),
			};
			myDoubleAnimation.Completed += animDoubleFadeOut_Completed;
			ActionTextBlock.BeginAnimation(Control.OpacityProperty, myDoubleAnimation);
		}
		
		/// <summary>
		/// Each call gives the view a new TranslateTransform, so animations still running on an
		/// earlier transform no longer move it. onCompleted hangs only on the X animation, since
		/// both axes share duration and BeginTime. A negative opacityTo skips the fade. Fading to
		/// zero eases in, and any other target eases out.
		/// </summary>
		public void AnimateTranslate(FrameworkElement view, double fromX, double fromY, double toX, double toY, EasingMode easeX, EasingMode easeY, double opacityTo, Action onCompleted, bool keepOpacity = true, int delayMs = 0, FillBehavior fillBehavior = FillBehavior.HoldEnd)
		{
			TranslateTransform tr;
			
			tr = new TranslateTransform(fromX, fromY);
			view.RenderTransform = tr;
			DoubleAnimation animX = new DoubleAnimation {
				To = toX,
				Duration = TimeSpan.FromMilliseconds(ChipsAnimationDurationMs),
				EasingFunction = new ExponentialEase { EasingMode = easeX },
				BeginTime = new TimeSpan?(TimeSpan.FromMilliseconds(delayMs)),
				FillBehavior = fillBehavior,
			};
			DoubleAnimation animY = new DoubleAnimation {
				To = toY,
				Duration = TimeSpan.FromMilliseconds(ChipsAnimationDurationMs),
				EasingFunction = new ExponentialEase { EasingMode = easeY },
				BeginTime = new TimeSpan?(TimeSpan.FromMilliseconds(delayMs)),
				FillBehavior = fillBehavior,
			};

			if (onCompleted != null)
			{
				animX.Completed += (s, e) => { onCompleted(); };
			}

			tr.BeginAnimation(TranslateTransform.XProperty, animX);
			tr.BeginAnimation(TranslateTransform.YProperty, animY);
			
			if (opacityTo >= 0)
			{
				view.AnimateOpacity(opacityTo, ChipsAnimationDurationMs, new ExponentialEase { EasingMode = MathExtensions.IsAlmostZero(opacityTo) ? EasingMode.EaseIn : EasingMode.EaseOut }, keepOpacity ? FillBehavior.HoldEnd : FillBehavior.Stop, null, delayMs);
			}
		}
		
		/// <summary>
		/// The amount is split into chip denominations from the profile, then grouped into heaps
		/// capped by MaxChipHeapsInBet and MaxChipsInHeap.
		/// </summary>
		public Chips.ChipsView CreateChipsView(double chipsAmount)
		{

			Chips.ChipsView chipsView = new Chips.ChipsView { ChipWidth = ViewModel.ChipWidth,
				Chips = ChipHelper.GetChipHeaps(ChipHelper.GetChips(chipsAmount, ViewModel.ReplayerProfile.Chips),
					ViewModel.ReplayerProfile.MaxChipHeapsInBet, ViewModel.ReplayerProfile.MaxChipsInHeap) };
			return chipsView;
		}
		
		public void SetBetAmountToZero()
		{
			ViewModel.BetAmount = 0;
			ViewModel.ChipsAmount = 0;
		}

		/// <summary>
		/// Runs when the action text has fully faded in. After LastActionShowDurationMs it fades
		/// the text out over ActionAnimationDurationMs.
		/// </summary>
		void animDoubleFadeOut_Completed(object sender, EventArgs e)
		{
			var vm = ViewModel;
			if (vm == null)
				return;
			
			var phvm = vm.ParentHandViewModel;

			if (phvm == null)
				return;
			
			DoubleAnimation doubleAnimationFadeOut = new DoubleAnimation {
				To = 0,
				Duration = TimeSpan.FromMilliseconds(ActionAnimationDurationMs),
				BeginTime = System.TimeSpan.FromMilliseconds(LastActionShowDurationMs),
			};
					
			doubleAnimationFadeOut.Completed += (object a, System.EventArgs b) =>
			{
				// The nickname comes back only if the text really reached zero. A newer action
				// animation started in the meantime replaces this one on the same property.
				if (ActionTextBlock.Opacity.IsAlmostZero())
				{
					NicknameTextBlock.Opacity = 1;
				}
			};
					
			ActionTextBlock.BeginAnimation(Control.OpacityProperty, doubleAnimationFadeOut);
		}
		
		/// <summary>
		/// Each view-model event maps to the handler of the same name. DataContext must already
		/// hold the view model when this runs.
		/// </summary>
		private void ConnectEvents(object sender, RoutedEventArgs e)
		{
			ViewModel.ChipsAnimated += new Action(OnChipsAnimated);
			ViewModel.ChipsToPotAnimated += OnChipsToPotAnimated;
			ViewModel.ChipsBackAnimated += OnChipsBackAnimated;
			ViewModel.ExtraChipsAnimated += OnExtraChipsAnimated;
			ViewModel.ExtraChipsBackAnimated += OnExtraChipsBackAnimated;
			ViewModel.ChipsToPotBackAnimated += OnChipsToPotBackAnimated;
			ViewModel.ActionAnimated += OnActionAnimated;
			ViewModel.FoldAnimated += OnFoldAnimated;
			ViewModel.FoldBackAnimated += OnFoldBackAnimated;
			ViewModel.ChipsToWinnerAnimated += OnChipsToWinnerAnimated;
			ViewModel.IsActiveAnimated += OnIsActiveAnimated;
		}
	}
}
