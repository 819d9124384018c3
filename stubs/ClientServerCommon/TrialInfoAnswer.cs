// Stand-in for the vendor's client/server library ClientServerCommon, which no registry serves:
// the licence server's answer to a trial request, encrypted with the session key.
using System.Text.Json;

namespace ClientServerCommon
{
	public class TrialInfoAnswer
	{
		/// <summary>
		/// The trial as JSON, encrypted.
		/// </summary>
		public byte[] EncryptedTrialInfo { get; set; }

		public TrialInfo TrialInfo(Decryptor decryptor)
		{
			return JsonSerializer.Deserialize<TrialInfo>(decryptor.Decrypt(EncryptedTrialInfo));
		}
	}
}
