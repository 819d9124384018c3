// Stand-in for the vendor's client/server library ClientServerCommon, which no registry serves:
// the licence server's answer to a licence request, encrypted with the session key.
using System.Text.Json;

namespace ClientServerCommon
{
	public class LicenseInfoAnswer
	{
		/// <summary>
		/// The subscription as JSON, encrypted.
		/// </summary>
		public byte[] EncryptedSubscriptionInfo { get; set; }

		public SubscriptionInfo SubscriptionInfo(Decryptor decryptor)
		{
			return JsonSerializer.Deserialize<SubscriptionInfo>(decryptor.Decrypt(EncryptedSubscriptionInfo));
		}
	}
}
