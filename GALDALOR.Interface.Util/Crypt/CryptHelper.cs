/*
 * Encrypts a password with a Rijndael CryptEngine and the class's single constant key.
 */
namespace GALDALOR.Interface.Util.Crypt
{
    public static class CryptHelper
    {
        private const string Key = "<ENCRYPTION_KEY>";

        public static string EncryptPassword(string pwd)
        {
            CryptEngine dc = new CryptEngine(AlgorithmType.Rijndael);
            return dc.Encrypt(pwd, Key);
        }
    }
}
