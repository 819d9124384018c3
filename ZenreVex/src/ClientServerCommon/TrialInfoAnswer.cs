using System.Text.Json;
using ProtoBuf;

namespace ClientServerCommon
{
	/// <summary>
	/// The licence server's answer to a trial request, encrypted with the session key.
	/// </summary>
	[ProtoContract]
	public class TrialInfoAnswer
	{
		/// <summary>
		/// The trial as JSON, encrypted.
		/// </summary>
		[ProtoMember(1)]
		public byte[] EncryptedTrialInfo { get; set; }

		public TrialInfo TrialInfo(Decryptor decryptor)
		{
			return JsonSerializer.Deserialize<TrialInfo>(decryptor.Decrypt(EncryptedTrialInfo));
		}
	}
}
