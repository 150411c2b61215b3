/*
 * Encrypts UTF-8 text to Base64 and decrypts it back with the symmetric cipher picked in the
 * constructor. Both public methods turn the same key string into a key (GetValidKey) and an IV
 * (GetValidIV) and assign them to the one shared algorithm instance before creating a transform.
 * Because of this, every call on an instance overwrites that state. Encrypting pushes plaintext
 * through a write-mode CryptoStream, and Decrypting pulls ciphertext through a read-mode one.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GALDALOR.Interface.Util.Crypt
{
	internal class SymmetricAlgorithmEngine
	{
		#region Fields

		//对称加密算法类
		private readonly SymmetricAlgorithm m_encodeMethod;

		#endregion

		#region Construction

		/// <summary>
		/// Construction
		/// </summary>
		/// <param name="encodeMethod"></param>
		public SymmetricAlgorithmEngine(EncodeMethodEnum encodeMethod)
		{
			// Any enum value other than these four leaves m_encodeMethod null, so both public
			// methods then return their failure strings.
			switch (encodeMethod)
			{
				case EncodeMethodEnum.DES:
					m_encodeMethod = new DESCryptoServiceProvider();
					break;
				case EncodeMethodEnum.RC2:
					m_encodeMethod = new RC2CryptoServiceProvider();
					break;
				case EncodeMethodEnum.Rijndael:
					m_encodeMethod = new RijndaelManaged();
					break;
				case EncodeMethodEnum.TripleDES:
					m_encodeMethod = new TripleDESCryptoServiceProvider();
					break;
			}
		}

		#endregion

		#region Private Method


		//加密所用密钥的长度必须是满足条件的，否则会抛出异常
		private byte[] GetValidKey(string key)
		{
			string sTemp;
			if (m_encodeMethod.LegalKeySizes.Length > 0)
			{
				// Only the first legal size range is used. The method starts at its minimum bit
				// size and steps by SkipSize until the key fits or MaxSize is reached. With
				// TripleDES (128–192, step 64), a 10-character key (80 bits) stays at 128 and is
				// space-padded to 16 bytes, a 20-character key steps to 192 and is padded to 24,
				// and a 30-character key stops at 192 and is cut to 24.
				int iKeySize = m_encodeMethod.LegalKeySizes[0].MinSize;
				while (key.Length * 8 > iKeySize && m_encodeMethod.LegalKeySizes[0].SkipSize > 0 && iKeySize < m_encodeMethod.LegalKeySizes[0].MaxSize)
					iKeySize += m_encodeMethod.LegalKeySizes[0].SkipSize;
				if (key.Length * 8 > iKeySize)
					sTemp = key.Substring(0, iKeySize / 8);
				else
					sTemp = key.PadRight(iKeySize / 8, ' ');
			}
			else
				sTemp = key;
			// ASCII gives one byte per character, so the byte count matches the size chosen above.
			return Encoding.ASCII.GetBytes(sTemp);
		}

		//加密所用向量的长度必须是满足条件的
		private static byte[] GetValidIV(string initVector, int validLength)
		{
			// validLength is the algorithm's current IV length, for example 8 for DES, so the key
			// text is cut or space-padded to exactly that many bytes.
			if (initVector.Length > validLength)
			{
				return Encoding.ASCII.GetBytes(initVector.Substring(0, validLength));
			}
			return Encoding.ASCII.GetBytes(initVector.PadRight(validLength, ' '));
		}

		#endregion

		#region Public Method

		/// <summary>
		/// 加密
		/// </summary>
		/// <param name="source">待加密的字符串</param>
		/// <param name="key">加密密钥</param>
		/// <returns>加密后的字符串</returns>
		public string Encrypting(string source, string key)
		{
			// Null or empty input returns null rather than ciphertext.
			if (source == null || key == null || source.Length == 0 || key.Length == 0) return null;
			if (m_encodeMethod == null) return "Encrypting failed";

			//申请一个字节数组,用于存储从流中读取的数据
			var buffer = new byte[3];
			//将字符串转换为字节序列
			byte[] bytes = Encoding.UTF8.GetBytes(source);
			//初始化并向内存流中写入原始数据
			MemoryStream msSource = new MemoryStream();
			msSource.Write(bytes, 0, bytes.Length);
			// The stream is rewound so the loop below reads from the first byte.
			msSource.Position = 0;
			//加密数据存储
			MemoryStream msTarget = new MemoryStream();

			m_encodeMethod.Key = GetValidKey(key);
			// The IV length is read from the existing IV before it is replaced.
			m_encodeMethod.IV = GetValidIV(key, m_encodeMethod.IV.Length);

			//开始加密
			CryptoStream cs = new CryptoStream(msTarget, m_encodeMethod.CreateEncryptor(), CryptoStreamMode.Write);
			long llength = msSource.Length;
			// This copies the plaintext into the CryptoStream three bytes at a time until all
			// source bytes have been written.
			for (int i = 0; i < llength; )
			{
				//读取数据
				int read = msSource.Read(buffer, 0, buffer.Length);
				cs.Write(buffer, 0, read);
				i += read;
			}
			// Close writes the final padded block, so it must come before ToArray or the output
			// would lack its last block.
			cs.Close();

			//将加密后的数据转换为Base64字符串形式
			byte[] encryptData = msTarget.ToArray();
			return Convert.ToBase64String(encryptData);
		}

		/// <summary>
		/// 解密
		/// </summary>
		/// <param name="source">待解密的字符串</param>
		/// <param name="key">解密密钥</param>
		/// <returns>解密后的字符串</returns>
		public string Decrypting(string source, string key)
		{
			// Any exception, such as malformed Base64 or a padding error from a wrong key, makes
			// the method return an empty string.
			try
			{
				if (source == null || key == null || source.Length == 0 || key.Length == 0) return null;
				if (m_encodeMethod == null) return "Decrypting failed";

				//申请一个字节数组,用于存储从流中读取的数据
				var buffer = new byte[3];
				//将Base64字符串转换为字节数组
				byte[] bytes = Convert.FromBase64String(source);

				//初始化并向内存流中写入原始数据
				MemoryStream msSource = new MemoryStream(bytes);
				//解密数据存储
				MemoryStream msTarget = new MemoryStream();

				m_encodeMethod.Key = GetValidKey(key);
				m_encodeMethod.IV = GetValidIV(key, m_encodeMethod.IV.Length);

				//开始解密
				CryptoStream cs = new CryptoStream(msSource, m_encodeMethod.CreateDecryptor(), CryptoStreamMode.Read);
				// The bound is the ciphertext length, and the decrypted bytes are never longer
				// than that. The read == 0 check is what normally ends the loop.
				long llength = msSource.Length;
				for (int i = 0; i < llength; )
				{
					//读取数据
					int read = cs.Read(buffer, 0, buffer.Length);
					if (0 == read)
						break;
					msTarget.Write(buffer, 0, read);
					i += read;
				}
				cs.Close();

				//解密后的数据装载
				byte[] decryptData = msTarget.ToArray();
				UTF8Encoding asen = new UTF8Encoding();
				return asen.GetString(decryptData);
			}
			catch (Exception)
			{
				return "";
			}
		}

		#endregion
	}
}
