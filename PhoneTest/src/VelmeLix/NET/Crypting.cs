namespace VelmeLix.NET
{
	using System;
	using System.Security.Cryptography;
	using System.Text;
	using System.IO;

	internal class Crypting : Object
	{
		const string KEY = "<encryption-key>";

		public Crypting()
		{
		}

		/// <summary>
		/// The output is Base64 and pairs with DecryptString under the same key; non-ASCII
		/// characters do not survive the ASCII encoding.
		/// </summary>
		public static string EncryptString(string text, string key) 
		{
			// create the crypto object
			MD5CryptoServiceProvider mdu = new MD5CryptoServiceProvider();
			TripleDESCryptoServiceProvider csp = new TripleDESCryptoServiceProvider();

			// set key and mode
			csp.Key = mdu.ComputeHash(Encoding.ASCII.GetBytes(key));
			// ECB takes no IV, so only the key and mode must match DecryptString.
			csp.Mode = CipherMode.ECB;

			// get the text into an array
			byte[] buff = Encoding.ASCII.GetBytes(text);
			
			// do the encryption
			return Convert.ToBase64String(csp.CreateEncryptor().TransformFinalBlock(buff, 0, buff.Length));
		}

		/// <summary>
		/// Returns raw bytes, but DecryptStringRC2 reads two hex digits per byte, so callers must
		/// hex-encode the result before passing it back.
		/// </summary>
		public static byte[] EncryptStringRC2(string text, string key) 
		{
			// create the crypto object
			MD5CryptoServiceProvider mdu = new MD5CryptoServiceProvider();
			RC2CryptoServiceProvider csp = new RC2CryptoServiceProvider();

			// set key, mode and IV as DecryptStringRC2 reads them
			csp.Key = mdu.ComputeHash(Encoding.ASCII.GetBytes(key));
			csp.Mode = CipherMode.CBC;
			csp.IV = new byte[8];

			// get the text into an array
			byte[] buff = Encoding.ASCII.GetBytes(text);
			
			// do the encryption
			return csp.CreateEncryptor().TransformFinalBlock(buff, 0, buff.Length);
		}

		public static string DecryptString(string cryptText) 
		{
			return DecryptString(cryptText, KEY);
		}

		public static string DecryptString(string cryptText, string key) 
		{
			// create the crypto object
			MD5CryptoServiceProvider mdu = new MD5CryptoServiceProvider();
			TripleDESCryptoServiceProvider csp = new TripleDESCryptoServiceProvider();

			// set key and mode
			csp.Key = mdu.ComputeHash(Encoding.ASCII.GetBytes(key));
			csp.Mode = CipherMode.ECB;

			// get the text into an array
			byte[] buff = Convert.FromBase64String(cryptText);

			// do the decryption
			return Encoding.ASCII.GetString(csp.CreateDecryptor().TransformFinalBlock(buff, 0, buff.Length));

		}
		public static string DecryptStringRC2(string cryptText, string key) 
		{
			// create the crypto object
			MD5CryptoServiceProvider mdu = new MD5CryptoServiceProvider();
			RC2CryptoServiceProvider csp = new RC2CryptoServiceProvider();

			// set key and mode; the 16-byte key sets KeySize to 128 again
			csp.BlockSize = 64;
			csp.KeySize = 40;
			csp.Key = mdu.ComputeHash(Encoding.ASCII.GetBytes(key));
			csp.Mode = CipherMode.CBC;
			csp.IV = new byte[8];

			// get the text into an array
			byte[] buff = ConvertFromIntelHex(cryptText);
			
			// do the decryption
			ICryptoTransform ictransform = csp.CreateDecryptor();

			try
			{
				MemoryStream msIn = new MemoryStream(buff, 0, buff.Length);
				CryptoStream csIn = new CryptoStream(msIn, ictransform, CryptoStreamMode.Read);
				StreamReader srIn = new StreamReader((Stream)csIn);
				
				return srIn.ReadToEnd();
			}
			catch 
			{
				return null;
			}
		}


		public static byte[] ConvertFromIntelHex(string text)
		{
			string s;
			int i;
			// Odd-length input drops its last character; each pair parses as base 16, e.g. "0AFF"
			// gives {0x0A, 0xFF}.
			byte[] buff = new byte[text.Length/2];

			for (i=0;i<text.Length/2;i++)
			{
				s = text.Substring(i*2,2);
				buff[i] = Convert.ToByte(s, 16);
			}

			return buff;
		}

	}
}
