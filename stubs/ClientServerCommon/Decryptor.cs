// Stand-in for the vendor's client/server library ClientServerCommon, which no registry serves:
// decrypts what the server sends with the session key agreed on connecting (AES).
using System.Security.Cryptography;

namespace ClientServerCommon
{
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
