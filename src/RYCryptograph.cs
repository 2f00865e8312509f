using System;
using System.Text;

/// <summary>
/// The older save format: the AES cipher text of RYCryptographNew written as Base64 text.
/// </summary>
public class RYCryptograph
{
	public static string Decrypt(string inText, string fileName)
	{
		if (string.IsNullOrEmpty(inText))
		{
			return inText;
		}
		byte[] plain = RYCryptographNew.Decrypt(Convert.FromBase64String(inText.Trim()), fileName);
		return Encoding.UTF8.GetString(plain);
	}
}
