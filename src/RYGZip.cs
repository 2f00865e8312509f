/*
 * Turns text into UTF-8 bytes, GZip-compresses them and Base64-encodes the result, and reverses
 * the three steps to get text back. A null input is compressed as an empty string.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// GZip for the data sent to and from the server; compressed data travels as Base64 text.
/// </summary>
public class RYGZip
{
	public static string Compress(string inText)
	{
		byte[] raw = Encoding.UTF8.GetBytes(inText ?? string.Empty);
		using (MemoryStream output = new MemoryStream())
		{
			using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(output, System.IO.Compression.CompressionMode.Compress))
			{
				gzip.Write(raw, 0, raw.Length);
			}
			// ToArray runs only after the GZip stream is disposed, because disposing is what
			// writes its last block and trailer; reading earlier would give cut-off data.
			return Convert.ToBase64String(output.ToArray());
		}
	}

	public static string DecompressBase64(string inBase64)
	{
		byte[] compressed = Convert.FromBase64String(inBase64);
		using (MemoryStream input = new MemoryStream(compressed))
		using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(input, System.IO.Compression.CompressionMode.Decompress))
		using (StreamReader reader = new StreamReader(gzip, Encoding.UTF8))
		{
			return reader.ReadToEnd();
		}
	}
}
