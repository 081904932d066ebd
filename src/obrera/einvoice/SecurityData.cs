/*
 * Encrypts and decrypts with the Rijndael implementation, taking key and IV together as two Base64
 * parts joined by a colon. Each direction checks its input type, calls GetKeyIV, then runs a
 * CryptoStream over in-memory buffers. Each returns "" on success or a message, with bytes in the
 * out array. The string overload of DecryptAES Base64-decodes its input and passes the bytes to
 * the object overload.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace obrera.einvoice
{
    public class SecurityData
    {
        /// <summary>
        /// Rijndael.Create defaults to CBC with PKCS7 padding, so output rounds the input up to the
        /// next multiple of 16 bytes: 20 bytes give 32, and 16 give 32.
        /// </summary>
        public static string EncryptAES(object plainData, string encodedBase64KeyIV, out byte[] encryptedData)
        {
            var msg = string.Empty;
            encryptedData = null;
            if (plainData == null)
                return "plainData is null";
            if (!(plainData is byte[]) && !(plainData is string))
                return "plainData is not in byte[] or string data type";

            byte[] key, iv;
            msg = GetKeyIV(encodedBase64KeyIV, out key, out iv);
            if(msg.Length > 0)
                return msg;

            try
            {
                using (Rijndael aes = Rijndael.Create())
                {
                    // The key must be 16, 24 or 32 bytes and the IV 16 bytes; other lengths throw
                    // here and are returned as text.
                    aes.Key = key;
                    aes.IV = iv;
                    ICryptoTransform aesEncryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aesEncryptor, CryptoStreamMode.Write))
                        {
                            if (plainData is byte[])
                            {
                                var data = plainData as byte[];
                                cryptoStream.Write(data, 0, data.Length);
                                // Closing flushes the final padded block into memoryStream;
                                // without it ToArray would miss that block.
                                cryptoStream.Close();
                            }
                            else
                            {
                                // Encodes the string as UTF-8 without a byte order mark. Disposing
                                // the writer closes cryptoStream, so the final block is written
                                // before ToArray.
                                using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                                    streamWriter.Write(plainData);
                            }
                            encryptedData = memoryStream.ToArray();
                        }
                    }
                }
            }
            catch (Exception ex) { msg = ex.ToString(); }
            return msg;
        }

        private static string GetKeyIV(string encodedBase64KeyIV, out byte[] key, out byte[] iv)
        {
            key = iv = null;

            if (encodedBase64KeyIV == null || encodedBase64KeyIV.Length < 1)
                return "encodedBase64KeyIV is empty";

            // Exactly two parts are required, so "a:b:c" or a value without a colon is rejected.
            // Base64 never contains ':', so the split cannot cut inside a part.
            var base64parts = encodedBase64KeyIV.Split(':');
            if(base64parts.Length != 2)
                return "encodedBase64KeyIV is not in correct format (<Key>:<IV>)";

            try
            {
                key = Convert.FromBase64String(base64parts[0]);
                iv = Convert.FromBase64String(base64parts[1]);
                // An empty part such as "key:" decodes to a zero-length array and is reported here
                // rather than by the cipher.
                if (key == null || key.Length < 1) { return "Key is empty"; }
                if (iv == null || iv.Length < 1) { return "IV is empty"; }
            }
            catch (Exception ex) { return ex.ToString(); }
            return string.Empty;
        }

        public static string DecryptAES(object cipherData, string encodedBase64KeyIV, out byte[] decryptedData)
        {
            decryptedData = null;
            var msg = string.Empty;
            // A string is taken as raw ciphertext via its UTF-8 bytes, not Base64. A string
            // argument binds to the string overload, so this path needs an object-typed argument.
            var cipherDataString = cipherData as string;
            if (cipherData == null)  return "cipherData is empty";
            if (!(cipherData is byte[]) && cipherDataString == null)  return "cipherData is not in byte[] or string data type";

            byte[] key, iv;
            msg = GetKeyIV(encodedBase64KeyIV, out key, out iv);
            if (msg.Length > 0)
                return msg;

            try
            {
                byte[] encryptedBytes = null;
                if (cipherDataString == null)
                    encryptedBytes = (byte[])cipherData;
                else
                    encryptedBytes = Encoding.UTF8.GetBytes(cipherData as string);

                using (Rijndael aes = Rijndael.Create())
                {
                    aes.Key = key;
                    aes.IV = iv;

                    ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                    using (MemoryStream memoryStream = new MemoryStream(encryptedBytes))
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                        {
                            // Drains the CryptoStream, which strips the padding at the end. A
                            // wrong key, IV or truncated input can throw here and is returned as
                            // text.
                            byte[] buffer = new byte[8192];
                            using (MemoryStream targetStream = new MemoryStream())
                            {
                                int readCount = 0;
                                while ((readCount = cryptoStream.Read(buffer, 0, buffer.Length)) > 0)
                                    targetStream.Write(buffer, 0, readCount);
                                decryptedData = targetStream.ToArray();
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { msg = ex.ToString(); }
            return msg;
        }

        public static string DecryptAES(string encodedBase64CipherData, string encodedBase64KeyIV, out byte[] decryptedData)
        {
            decryptedData = null;
            if (string.IsNullOrEmpty(encodedBase64CipherData))
                return "encodedBase64CipherData is empty";

            byte[] cipher = null;
            // Input that is not valid Base64 stops here before GetKeyIV. The decoded bytes go to
            // the object overload.
            try { cipher = Convert.FromBase64String(encodedBase64CipherData); }
            catch { return encodedBase64CipherData; }
            return DecryptAES((object)cipher, encodedBase64KeyIV, out decryptedData);
        }
    }
}
