using System.Collections.Generic;

using ZenreVex.Database;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// Opens the replayer window on a hand from the database, a hand history or a list of hands.
	/// </summary>
	public class ReplayerService
	{
		/// <summary>
		/// Opens the hands, the one at currentHandIndex first; the popup replayer also shows the HUD
		/// on the table.
		/// </summary>
		public ReplayerWindow ShowHands(List<Hand> hands, int currentHandIndex, bool isPopupReplayer = false)
		{
			var window = new ReplayerWindow(isPopupReplayer) { DataContext = new ReplayerViewModel(hands, currentHandIndex) };
			window.Show();
			return window;
		}

		/// <summary>
		/// Opens the hand of the id; null when it is not in the database or can't be parsed.
		/// </summary>
		public ReplayerWindow ShowHandFromDatabase(int handId, bool isPopupReplayer = false)
		{
			var hand = HandsFromDatabaseProvider.GetHand(handId);
			return hand == null ? null : ShowHands(new List<Hand> { hand }, 0, isPopupReplayer);
		}

		/// <summary>
		/// Opens the hand of the text; null when no parser reads it.
		/// </summary>
		public ReplayerWindow ShowHandHistory(string handHistory, bool isPopupReplayer = false)
		{
			var hand = Hand.FromHandHistory(handHistory);
			return hand == null ? null : ShowHands(new List<Hand> { hand }, 0, isPopupReplayer);
		}
	}
}
