namespace GALDALOR.Interface.Util.Crypt
{
    /// <summary>
    /// 加密算法类型
    /// </summary>
    public enum AlgorithmType
    {
        /// <summary>
        /// SHA
        /// </summary>
        SHA,
        /// <summary>
        /// SHA256
        /// </summary>
        SHA256,
        /// <summary>
        /// SHA384
        /// </summary>
        SHA384,
        /// <summary>
        /// SHA512
        /// </summary>
        SHA512,
        /// <summary>
        /// MD5
        /// </summary>
        MD5,
        /// <summary>
        /// DES
        /// </summary>
        DES,
        /// <summary>
        /// RC2
        /// </summary>
        RC2,
        /// <summary>
        /// Rijndael
        /// </summary>
        Rijndael,
        /// <summary>
        /// TripleDES
        /// </summary>
        TripleDES,
    }

    /// <summary>
    /// 加密算法类型
    /// </summary>
    public enum EncodeMethodEnum
    {
        /// <summary>
        /// SHA
        /// </summary>
        SHA,
        /// <summary>
        /// SHA256
        /// </summary>
        SHA256,
        /// <summary>
        /// SHA384
        /// </summary>
        SHA384,
        /// <summary>
        /// SHA512
        /// </summary>
        SHA512,
        /// <summary>
        /// MD5
        /// </summary>
        MD5,
        /// <summary>
        /// DES
        /// </summary>
        DES,
        /// <summary>
        /// RC2
        /// </summary>
        RC2,
        /// <summary>
        /// Rijndael
        /// </summary>
        Rijndael,
        /// <summary>
        /// TripleDES
        /// </summary>
        TripleDES,
    }
}
