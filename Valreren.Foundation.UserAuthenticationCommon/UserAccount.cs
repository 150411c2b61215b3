/*
 * Holds one user's ID, name, description, special flag and attached role, keeping the password
 * only in encrypted form. The Password setter runs Encrypt and the getter runs Decrypt, so callers
 * see plain text while the field, and any serialized copy of it, holds Base64 cipher text. Encrypt
 * and Decrypt derive the key the same way, so text from one round-trips through the other. Only
 * code in the same assembly can create accounts or change their fields.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using Valreren.Domain.TechnicalServices.RcEventLog;

namespace Valreren.Foundation.UserAuthenticationCommon
{
    [Serializable]
    public class UserAccount
    {
        #region Members
        /// <summary>
        /// Hashed with MD5 on each call to give the 16-byte TripleDES key; being static, it is not
        /// part of serialized accounts.
        /// </summary>
        private static string c_EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
        private readonly string m_UserID;
        private string m_Password = string.Empty;
        private string m_UserName = string.Empty;
        private string m_Description = string.Empty;
        private int m_AttachedRoleId = default(int);
        private string m_AttachedRoleName = "";
        private bool m_Special = default(bool);
        #endregion

        #region Properties
        public string UserID { get { return m_UserID; } }
        public string Password { get { return Decrypt(m_Password); } internal set { m_Password = Encrypt(value); } }
        public string UserName { get { return m_UserName; } internal set { m_UserName = value; } }
        public string Description { get { return m_Description; } internal set { m_Description = value; } }
        public int AttachedRoleId { get { return m_AttachedRoleId; } }
        public string AttachedRoleName { get { return m_AttachedRoleName; } }
        public bool Special { get { return m_Special; } internal set { m_Special = value; } }
        #endregion

        #region Constructors
        private UserAccount() { }
        /// <summary>
        /// Assigns through Password so the given plain text is stored encrypted; Special stays
        /// false until the caller sets it.
        /// </summary>
        internal UserAccount(string userID, string password, string userName, string description, int attachedRoleId, string attachedRoleName)
        {
            m_UserID = userID;
            Password = password;
            m_UserName = userName;
            m_Description = description;
            m_AttachedRoleId = attachedRoleId;
            m_AttachedRoleName = attachedRoleName;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Sets role ID and name together so they stay paired; the role's existence is not checked.
        /// </summary>
        internal void SetAttachedRole(int roleId, string roleName)
        {
            m_AttachedRoleId = roleId;
            m_AttachedRoleName = roleName;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Encrypt function.
        /// </summary>
        public static string Encrypt(string strToEncrypt)
        {
            // Encodes the text as UTF-8, encrypts it with TripleDES in ECB mode and returns
            // Base64; any exception comes back as text starting with Wrong Input. rather than
            // being thrown.
            try
            {
                TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
                MD5CryptoServiceProvider hashMD5 = new MD5CryptoServiceProvider();
                byte[] keyHash, buff;
                string key = c_EncryptionKey;
                keyHash = hashMD5.ComputeHash(
                        System.Text.Encoding.ASCII.GetBytes(key));
                hashMD5 = null;
                des.Key = keyHash;
                des.Mode = CipherMode.ECB;

                buff = System.Text.Encoding.UTF8.GetBytes(strToEncrypt);

                return Convert.ToBase64String(des.CreateEncryptor().
                    TransformFinalBlock(buff, 0, buff.Length));

            }
            catch (Exception ex)
            {
                return "Wrong Input. " + ex.Message;
            }
        }


        /// <summary>
        /// This function will decrypt the encrypted text.
        /// </summary>
        public static string Decrypt(string strEncrypted)
        {
            // Reverses Encrypt: Base64-decodes, decrypts with the same key and mode, and reads
            // UTF-8; bad input yields the Wrong Input. text, which the Password getter passes on.
            try
            {

                TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
                MD5CryptoServiceProvider hashMD5 = new MD5CryptoServiceProvider();
                byte[] keyHash, buff;
                string key = c_EncryptionKey;
                keyHash = hashMD5.ComputeHash(
                        System.Text.Encoding.ASCII.GetBytes(key));
                hashMD5 = null;
                des.Key = keyHash;
                des.Mode = CipherMode.ECB;
                buff = Convert.FromBase64String(strEncrypted);
                string strDecrypted = System.Text.Encoding.UTF8.GetString
                        (des.CreateDecryptor().TransformFinalBlock(
                         buff, 0, buff.Length));
                des = null;
                return strDecrypted;
            }
            catch (Exception ex)
            {
                return "Wrong Input. " + ex.Message;
            }
        }
        #endregion
    }
}
