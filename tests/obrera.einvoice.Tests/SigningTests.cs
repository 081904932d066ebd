using obrera.einvoice;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace obrera.einvoice.Tests
{
    // The user certificate stands in for the USB token: it is in CurrentUser\My with its private key.
    public class SigningTests
    {
        [Fact]
        public void SignHashAnswersTheClientSideCodes()
        {
            string hash = Convert.ToBase64String(SHA256.HashData(new byte[] { 1 }));
            Assert.Equal("ERR:-3", EZInstance.SignHash(hash, "0123456789ABCDEF"));

            using (X509Certificate2 withKey = TestSupport.NewCertificate())
            using (X509Certificate2 keyless = X509CertificateLoader.LoadCertificate(withKey.RawData))
            {
                TestSupport.AddToStore(keyless);
                try
                {
                    Assert.Equal("ERR:-2", EZInstance.SignHash(hash, keyless.SerialNumber));
                }
                finally
                {
                    TestSupport.RemoveFromStore(keyless);
                }
            }
        }
    }
}
