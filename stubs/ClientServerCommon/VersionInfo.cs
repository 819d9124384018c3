// Stand-in for the vendor's client/server library ClientServerCommon, which no registry serves:
// only the version answer the update server gives and the parser of its version string.
namespace ClientServerCommon
{
	/// <summary>
	/// The newest version the update server knows of, e.g. "3.1.17.0".
	/// </summary>
	public class VersionInfo
	{
		public string CurrentVersion { get; set; }
	}
}
