using System;
using System.Security.Cryptography;
using obrera.einvoice;
using Xunit;

namespace obrera.einvoice.Tests
{
    // A BKAV command travels as JSON, gzipped, AES-encrypted with the partner token and base64-encoded.
    public class BKAVCommandEncodingTests
    {
        private static string NewToken()
        {
            using (var aes = Aes.Create())
                return Convert.ToBase64String(aes.Key) + ":" + Convert.ToBase64String(aes.IV);
        }

        [Fact]
        public void MalformedTokenIsReported()
        {
            Assert.Equal("encodedBase64KeyIV is not in correct format (<Key>:<IV>)",
                SecurityData.EncryptAES("data", "no-colon-here", out _));
            Assert.Contains("FormatException", SecurityData.EncryptAES("data", "not base64!:AAAA", out _));
            Assert.Equal("encodedBase64KeyIV is empty", SecurityData.DecryptAES((object)new byte[16], "", out _));
        }

        [Fact]
        public void PlainTextIsHandedBackByDecrypt()
        {
            var error = "Sai PartnerGUID hoặc PartnerToken!";
            Assert.Equal(error, SecurityData.DecryptAES(error, NewToken(), out var decrypted));
            Assert.Null(decrypted);
        }
    }
}
