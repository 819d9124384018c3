// Stand-in for the code protector's runtime checks that the shipped, obfuscated build carries; a
// build from source has nothing to check, so the code is reported intact.
namespace ZenreVex.Analytics
{
	/// <summary>
	/// The protector's integrity check asked before a guarded method runs.
	/// </summary>
	public class ProtectionGuard
	{
		public static ProtectionGuard Instance { get; } = new ProtectionGuard();

		/// <summary>
		/// Whether the guarded code numbered checkId may run: always, as nothing was tampered with.
		/// </summary>
		public bool IsAllowed(int checkId)
		{
			return true;
		}
	}
}
