using System;
using System.Security.Cryptography;
using System.Text;

namespace obrera.einvoice.Common
{
    /// <summary>
    /// Reversible AES for the accounts the login form remembers in the config, done by
    /// SecurityData; the text form is Base64.
    /// </summary>
    public static class Crypto
    {
        /// <summary>
        /// Key and IV in SecurityData's form: base64 "&lt;Key&gt;:&lt;IV&gt;".
        /// </summary>
        public static readonly string KEY = "x6VwuPz7toViyAtMDZxhanZC3FqH9Xuz7lswC/VNLhA=:P2Dcr+38zu0RJ1XZC9Rsow==";

        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            string msg = SecurityData.EncryptAES(plainText, sharedSecret, out byte[] encrypted);
            if (msg.Length > 0)
                throw new CryptographicException(msg);
            return Convert.ToBase64String(encrypted);
        }

        /// <summary>
        /// Throws CryptographicException when the text was not encrypted with this secret.
        /// </summary>
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            string msg = SecurityData.DecryptAES(cipherText, sharedSecret, out byte[] decrypted);
            if (msg.Length > 0)
                throw new CryptographicException(msg);
            return Encoding.UTF8.GetString(decrypted);
        }
    }
}
