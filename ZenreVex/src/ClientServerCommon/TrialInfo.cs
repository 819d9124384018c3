namespace ClientServerCommon
{
	/// <summary>
	/// The trial of a user without a serial key, as the licence server tells it.
	/// </summary>
	public class TrialInfo
	{
		public bool IsActive { get; set; }

		public int DaysLeft { get; set; }
	}
}
