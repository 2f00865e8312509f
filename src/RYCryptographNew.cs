using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts the save files with AES; key and IV are derived from the file name, so a file can
/// only be read back under the name it was saved as.
/// </summary>
public class RYCryptographNew
{
	private const string kSalt = "RYAlmeviaSaveData";

	private static Aes CreateAes(string fileName)
	{
		Aes aes = Aes.Create();
		using (SHA256 sha = SHA256.Create())
		{
			aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(kSalt + fileName));
			byte[] iv = sha.ComputeHash(Encoding.UTF8.GetBytes(fileName + kSalt));
			Array.Resize(ref iv, 16);
			aes.IV = iv;
		}
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		return aes;
	}

	public static byte[] Encrypt(byte[] inBytes, string fileName)
	{
		if (inBytes == null)
		{
			return null;
		}
		using (Aes aes = CreateAes(fileName))
		using (ICryptoTransform encryptor = aes.CreateEncryptor())
		{
			return encryptor.TransformFinalBlock(inBytes, 0, inBytes.Length);
		}
	}

	public static byte[] Decrypt(byte[] inBytes, string fileName)
	{
		if (inBytes == null)
		{
			return null;
		}
		using (Aes aes = CreateAes(fileName))
		using (ICryptoTransform decryptor = aes.CreateDecryptor())
		{
			return decryptor.TransformFinalBlock(inBytes, 0, inBytes.Length);
		}
	}
}
