using System.Security.Cryptography;

namespace ClientServerCommon
{
	/// <summary>
	/// Decrypts what the licence server sends with the session key the client chose on connecting
	/// (AES).
	/// </summary>
	public class Decryptor
	{
		private readonly byte[] _key;
		private readonly byte[] _iv;

		public Decryptor(byte[] key, byte[] iv)
		{
			_key = key;
			_iv = iv;
		}

		public byte[] Decrypt(byte[] data)
		{
			using (var aes = Aes.Create())
			{
				aes.Key = _key;
				return aes.DecryptCbc(data, _iv);
			}
		}
	}
}
