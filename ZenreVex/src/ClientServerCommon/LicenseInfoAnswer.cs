using System.Text.Json;
using ProtoBuf;

namespace ClientServerCommon
{
	/// <summary>
	/// The licence server's answer to a licence request, encrypted with the session key.
	/// </summary>
	[ProtoContract]
	public class LicenseInfoAnswer
	{
		/// <summary>
		/// The subscription as JSON, encrypted.
		/// </summary>
		[ProtoMember(1)]
		public byte[] EncryptedSubscriptionInfo { get; set; }

		public SubscriptionInfo SubscriptionInfo(Decryptor decryptor)
		{
			return JsonSerializer.Deserialize<SubscriptionInfo>(decryptor.Decrypt(EncryptedSubscriptionInfo));
		}
	}
}
