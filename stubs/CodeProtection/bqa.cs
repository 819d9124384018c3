// Stand-in for the code protector's runtime checks that the shipped, obfuscated build carries; a
// build from source has nothing to check, so the code is reported intact.
namespace az
{
	/// <summary>
	/// The protector's tamper check; its callers return early when it reports tampering.
	/// </summary>
	public static class bqa
	{
		/// <summary>
		/// Whether the code numbered checkId was tampered with: never.
		/// </summary>
		public static bool wcn(int checkId)
		{
			return false;
		}
	}
}
