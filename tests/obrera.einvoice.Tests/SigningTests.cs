using obrera.einvoice;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Xunit;

namespace obrera.einvoice.Tests
{
    // The user certificate stands in for the USB token: it is in CurrentUser\My with its private key.
    public class SigningTests
    {
        private static bool Verifies(XmlDocument xmldoc, X509Certificate2 cert)
        {
            SignedXml signedXml = new SignedXml(xmldoc);
            signedXml.LoadXml((XmlElement)xmldoc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            return signedXml.CheckSignature(cert, true);
        }

        [Fact]
        public void HashIsSignedWithTheKeyOfTheCertificateOfThatSerial()
        {
            X509Certificate2 cert = TestSupport.Certificate;
            Assert.Equal(cert.Thumbprint, EZInstance.UserCertificate.Thumbprint);
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes("<Invoices/>"));

            string signature = EZInstance.SignHash(Convert.ToBase64String(hash), EZInstance.UserCertificate.SerialNumber);

            Assert.True(cert.GetRSAPublicKey().VerifyHash(hash, Convert.FromBase64String(signature), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }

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

        [Fact]
        public void ElementIsSignedInPlace()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.PreserveWhitespace = true;
            xmldoc.LoadXml("<inv:invoice xmlns:inv=\"http://laphoadon.gdt.gov.vn/2014/09/invoicexml/v1\">\n  <inv:invoiceData id=\"data\"><inv:invoiceNumber>0000001</inv:invoiceNumber></inv:invoiceData>\n</inv:invoice>");
            XmlElement element = (XmlElement)xmldoc.GetElementsByTagName("inv:invoiceData")[0];

            EZInstance.SignXml(element, "", "", TestSupport.Certificate);

            Assert.Equal("Signature", element.LastChild.LocalName);
            Assert.True(Verifies(xmldoc, TestSupport.Certificate));
            element.FirstChild.InnerText = "0000002";
            Assert.False(Verifies(xmldoc, TestSupport.Certificate));
        }

        [Fact]
        public void Base64DocumentComesBackSigned()
        {
            string base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("<HDon><DLHDon><SHDon>1</SHDon></DLHDon></HDon>"));

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.PreserveWhitespace = true;
            xmldoc.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(EZInstance.SignXml(base64, TestSupport.Certificate))));

            Assert.True(Verifies(xmldoc, TestSupport.Certificate));
        }

        [Fact]
        public void SingleSignatureCoversTheInvoiceDataAndItsSigningTime()
        {
            // As BKAV signs an invoice: the signature is made from the XML text and put under DSCKS/NBan;
            // the data is referenced by the invoice GUID, which may start with a digit.
            string guid = "0f8fad5b-d9cb-469f-a165-70867728950e";
            string xml = "<HDon xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\n <DLHDon Id=\"" + guid + "\"><SHDon>1</SHDon></DLHDon>\n <DSCKS><NBan /></DSCKS>\n</HDon>";
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.PreserveWhitespace = true;
            xmldoc.LoadXml(xml);

            XmlElement signature = EZInstance.GetSingleSignature(xml, guid, null, null, TestSupport.Certificate, "SignatureId", "SigningTimeId");
            xmldoc.SelectSingleNode("//DSCKS/NBan").AppendChild(xmldoc.ImportNode(signature, true));

            Assert.Equal("SignatureId", signature.GetAttribute("Id"));
            Assert.Equal("#SignatureId", ((XmlElement)xmldoc.SelectSingleNode("//*[@Id='SigningTimeId']")).GetAttribute("Target"));
            Assert.True(Verifies(xmldoc, TestSupport.Certificate));
            xmldoc.SelectSingleNode("//*[local-name()='SigningTime']").InnerText = "2000-01-01T00:00:00";
            Assert.False(Verifies(xmldoc, TestSupport.Certificate));
        }
    }
}
