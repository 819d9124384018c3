using System;

namespace ClientServerCommon
{
	/// <summary>
	/// The subscription a serial key holds, as the licence server tells it.
	/// </summary>
	public class SubscriptionInfo
	{
		public bool IsActive { get; set; }

		public DateTime DateEnds { get; set; }

		/// <summary>
		/// The largest tournament buy-in covered, in cents.
		/// </summary>
		public int MaxBuyIn { get; set; }

		/// <summary>
		/// The largest big blind covered at limit cash tables, in cents.
		/// </summary>
		public int LimCashMaxBb { get; set; }

		/// <summary>
		/// The largest big blind covered at no-limit and pot-limit cash tables, in cents.
		/// </summary>
		public int NlCashMaxBb { get; set; }
	}
}
