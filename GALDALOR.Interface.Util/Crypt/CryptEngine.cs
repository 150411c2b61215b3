/*
 * Wraps one chosen algorithm behind string Encrypt and Decrypt calls. The constructor records the
 * algorithm type, and InitializeEngine sorts it into symmetric or hash and builds the matching
 * SymmetricAlgorithmEngine or HashAlgorithmEngine. Encrypt hashes the input for hash types;
 * otherwise it encrypts with an explicit key argument, else the Key property, else the default
 * key. Decrypt works only for symmetric types, and any call that does not fit the configured kind
 * returns an empty string.
 */
using System;

namespace GALDALOR.Interface.Util.Crypt
{
	/// <summary>
	/// 加密引擎
	/// </summary>
	public class CryptEngine
	{
		/// <summary>
		/// 加密算法类型
		/// </summary>
		private readonly AlgorithmType m_algorithm = AlgorithmType.TripleDES;
		/// <summary>
		/// 密钥
		/// </summary>
		private string m_key = null;
		/// <summary>
		/// 默认的密钥
		/// </summary>
		private readonly string m_defaultKey = "";

		/// <summary>
		/// After InitializeEngine exactly one flag is true for a listed type; for any other
		/// AlgorithmType value both stay false, so every call returns an empty string.
		/// </summary>
		private bool m_isHash = false;
		private bool m_isSymmetric = false;
		/// <summary>
		/// Only the engine matching the flags is created and the other stays null, so the flag
		/// checks guard every dereference.
		/// </summary>
		private HashAlgorithmEngine m_he = null;
		private SymmetricAlgorithmEngine m_se = null;
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="algorithmType">加密算法类型</param>
		public CryptEngine(AlgorithmType algorithmType)
		{
			m_algorithm = algorithmType;
			m_defaultKey = "KEY_HERE"; //8位
			// Must run after m_algorithm is assigned, because both the sorting and the engine
			// choice read it.
			InitializeEngine();
		}

		/// <summary>
		/// 密钥解密
		/// </summary>
		/// <param name="src">字符串</param>
		/// <returns>返回解密后的字符串</returns>
		public string Decrypt(string src)
		{
			string tmpString = "";
			if(m_isSymmetric)
			{
				// The default key applies only while Key has never been assigned.
				if(m_key == null)
					tmpString = m_se.Decrypting(src, m_defaultKey);
				else
					tmpString = m_se.Decrypting(src, m_key);
			}
			return tmpString;
		}
		/// <summary>
		/// 密钥解密
		/// </summary>
		/// <param name="src">字符串</param>
		/// <param name="ckey">密钥</param>
		/// <returns>返回解密后的字符串</returns>
		public string Decrypt(string src, string ckey)
		{
			string tmpString = "";
			if(m_isSymmetric)
			{
				// The key argument overrides both Key and the default key, for this call only.
				tmpString = m_se.Decrypting(src, ckey);
			}
			return tmpString;
		}
		/// <summary>
		/// 密钥加密
		/// </summary>
		/// <param name="src">字符串</param>
		/// <returns>返回加密后的字符串</returns>
		public string Encrypt(string src)
		{
			string tmpString = "";
			if(m_isHash)
			{
				// Hash types take no key, so equal inputs always give equal output.
				tmpString = m_he.Encoding(src);
			}
			else
			{
				if(m_isSymmetric)
				{
					if(m_key == null)
						tmpString = m_se.Encrypting(src, m_defaultKey);
					else
						tmpString = m_se.Encrypting(src, m_key);
				}
			}
			return tmpString;
		}
		/// <summary>
		/// 密钥加密
		/// </summary>
		/// <param name="src">字符串</param>
		/// <param name="ckey">密钥</param>
		/// <returns>返回加密后的字符串</returns>
		public string Encrypt(string src, string ckey)
		{
			string tmpString = "";
			if(m_isHash)
			{
				// The ckey argument is ignored on the hash path.
				tmpString = m_he.Encoding(src);
			}
			else
			{
				if(m_isSymmetric)
				{
					tmpString = m_se.Encrypting(src, ckey);
				}
			}
			return tmpString;
		}

		/// <summary>
		/// 初始化加密方法
		/// </summary>
		private void InitializeEngine()
		{
			if( m_algorithm == AlgorithmType.DES || 
				m_algorithm == AlgorithmType.RC2 ||
				m_algorithm == AlgorithmType.Rijndael ||
				m_algorithm == AlgorithmType.TripleDES)
			{
				m_isSymmetric = true;
				m_isHash = false;
			}
			else if( m_algorithm == AlgorithmType.MD5 ||
				m_algorithm == AlgorithmType.SHA ||
				m_algorithm == AlgorithmType.SHA256 ||
				m_algorithm == AlgorithmType.SHA384 ||
				m_algorithm == AlgorithmType.SHA512)
			{
				m_isSymmetric = false;
				m_isHash = true;
			}
			// Clearing both engines first leaves neither set when the type matches no case below.
			m_se = null;
			m_he = null;

			switch(m_algorithm)
			{
				case AlgorithmType.DES:
					m_se = new SymmetricAlgorithmEngine(EncodeMethodEnum.DES);
					break;
				case AlgorithmType.MD5:
					m_he = new HashAlgorithmEngine(EncodeMethodEnum.MD5);
					break;
				case AlgorithmType.RC2:
					m_se = new SymmetricAlgorithmEngine(EncodeMethodEnum.RC2);
					break;
				case AlgorithmType.Rijndael:
					m_se = new SymmetricAlgorithmEngine(EncodeMethodEnum.Rijndael);
					break;					
				case AlgorithmType.SHA:
					m_he = new HashAlgorithmEngine(EncodeMethodEnum.SHA);
					break;
				case AlgorithmType.SHA256:
					m_he = new HashAlgorithmEngine(EncodeMethodEnum.SHA256);
					break;
				case AlgorithmType.SHA384:
					m_he = new HashAlgorithmEngine(EncodeMethodEnum.SHA384);
					break;
				case AlgorithmType.SHA512:
					m_he = new HashAlgorithmEngine(EncodeMethodEnum.SHA512);
					break;
				case AlgorithmType.TripleDES:
					m_se = new SymmetricAlgorithmEngine(EncodeMethodEnum.TripleDES);
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// 加解密的密钥
		/// </summary>
		public string Key
		{
			get
			{
				return m_key;
			}
			set
			{
				// A key such as " abc " is stored as "abc". Assigning null throws on Trim, so once
				// set the key never falls back to the default, and an all-space value becomes an
				// empty key that is still used.
				m_key = value.Trim();
			}
		}
	}
}
