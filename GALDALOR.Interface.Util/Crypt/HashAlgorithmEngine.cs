/*
 * Hashes a string with an algorithm chosen at construction from EncodeMethodEnum and returns the
 * digest as Base64. Encoding converts the input to ASCII bytes before hashing.
 */
#region

using System;
using System.Security.Cryptography;
using System.Text;

#endregion

namespace GALDALOR.Interface.Util.Crypt
{
	internal class HashAlgorithmEngine
	{
		private readonly HashAlgorithm m_encodeMethod;

		public HashAlgorithmEngine(EncodeMethodEnum encodeMethod)
		{
			switch (encodeMethod)
			{
				case EncodeMethodEnum.SHA:
					m_encodeMethod = new SHA1CryptoServiceProvider();
					break;
				case EncodeMethodEnum.SHA256:
					m_encodeMethod = new SHA256Managed();
					break;
				case EncodeMethodEnum.SHA384:
					m_encodeMethod = new SHA384Managed();
					break;
				case EncodeMethodEnum.SHA512:
					m_encodeMethod = new SHA512Managed();
					break;
				case EncodeMethodEnum.MD5:
					m_encodeMethod = new MD5CryptoServiceProvider();
					break;
			}
		}

		public string Encoding(string source)
		{
			// Encoding.ASCII replaces each non-ASCII character with '?', so inputs that differ
			// only in such characters yield the same hash.
			byte[] temp = System.Text.Encoding.ASCII.GetBytes(source);
			byte[] hashvalue = m_encodeMethod.ComputeHash(temp);
			return Convert.ToBase64String(hashvalue, 0, hashvalue.Length);
		}
	}
}
