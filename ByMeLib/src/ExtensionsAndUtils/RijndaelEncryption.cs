/*
 * Encrypts and decrypts strings with one shared Rijndael instance that holds a fixed key and IV
 * and is reached through a lazily created singleton. Encrypt writes the text through a
 * CryptoStream and maps each cipher byte to one char, and Decrypt reverses that mapping before
 * reading the text back.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Comm.Log;

namespace ByMeLib.ExtensionsAndUtils
{
	public class RijndaelEncryption
	{
		#region Private And Static Variables

		private static readonly RijndaelManaged Rijndael = new RijndaelManaged
		{
			Key = Key,
			IV = IV
		};
		private static byte[] Key
			=> new byte[32];

		private static byte[] IV
			=> new byte[16];

		#region Thread-Safe Encryption Manager Singleton 

		/// <summary>
		/// Lazy&lt;T&gt; defaults to thread-safe creation, so concurrent first reads of Instance
		/// get the same object.
		/// </summary>
		private static readonly Lazy<RijndaelEncryption> LazyEncryption = new Lazy<RijndaelEncryption>(() => new RijndaelEncryption());

		public static RijndaelEncryption Instance => LazyEncryption.Value;

		#endregion

		#endregion

		#region Public Methods

		public string Encrypt(string input)
		{
			if (input == null)
				LogBroker.Instance.TraceDebug("ERROR: data to encrypt is null");
			var result = string.Empty;
			var encryptor = Rijndael.CreateEncryptor(Rijndael.Key, Rijndael.IV);
			using (var memoryStream = new MemoryStream())
			using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
			{
				using (var writer = new StreamWriter(cryptoStream))
				{
					writer.Write(input);
				}
				// Disposing the writer first also disposes the CryptoStream, which writes the
				// final padded block; each byte 0–255 becomes the char with that code.
				result = new string(memoryStream.ToArray().Select(Convert.ToChar).ToArray());
			}
			return result;
		}

		public string Decrypt(string input)
		{
			if (input == null)
			{
				LogBroker.Instance.TraceDebug("ERROR: data to decrypt is null");
				return string.Empty;
			}
			var result = string.Empty;
			var decryptor = Rijndael.CreateDecryptor(Rijndael.Key, Rijndael.IV);
			// Convert.ToByte throws for any char above 255, so input must come from Encrypt's
			// byte-to-char mapping.
			using (var memoryStream = new MemoryStream(input.ToCharArray().Select(Convert.ToByte).ToArray()))
			using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
			using (var reader = new StreamReader(cryptoStream))
			{
				result = reader.ReadToEnd();
			}
			return result;
		}

		#endregion
	}
}
