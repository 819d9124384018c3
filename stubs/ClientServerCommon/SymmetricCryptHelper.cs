// Stand-in for the vendor's client/server library ClientServerCommon, which no registry serves:
// symmetric encryption and decryption of pack files, AES with the key and IV the caller gives.
using System.Security.Cryptography;

namespace ClientServerCommon
{
	public static class SymmetricCryptHelper
	{
		public static byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
		{
			using (var aes = Aes.Create())
			{
				aes.Key = key;
				return aes.EncryptCbc(data, iv);
			}
		}

		public static byte[] Decrypt(byte[] data, byte[] key, byte[] iv)
		{
			using (var aes = Aes.Create())
			{
				aes.Key = key;
				return aes.DecryptCbc(data, iv);
			}
		}
	}
}
