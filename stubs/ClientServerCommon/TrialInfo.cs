// Stand-in for the vendor's client/server library ClientServerCommon, which no registry serves:
// the trial of a user without a serial key, as the licence server tells it.
namespace ClientServerCommon
{
	public class TrialInfo
	{
		public bool IsActive { get; set; }
	}
}
