using Common;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// Registers the replayer's skins and the service that opens the replayer window.
	/// </summary>
	public class ReplayerModule
	{
		public void Initialize()
		{
			Workflow.RegisterInstance(new ReplayerProfilesProvider());
			Workflow.RegisterInstance(new ReplayerService());
		}
	}
}
