// Part of the e-invoice services stand-in (see Program.cs): what the services share, i.e. JSON and
// SOAP 1.1 over HTTP, the checks of client-side signatures against the company's certificate, and
// the PDF of an invoice.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace EInvoiceServices
{
    static class Wire
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        public static async Task<string> Body(HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body, Encoding.UTF8))
                return await reader.ReadToEndAsync();
        }

        public static Task Json(HttpResponse response, object value, int status = 200)
        {
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            return response.WriteAsync(JsonConvert.SerializeObject(value));
        }

        /// <summary>The operation is the first element in the SOAP body; its children are the arguments
        /// (an omitted or nil argument reads as null).</summary>
        public static async Task<(string op, string ns, Dictionary<string, string> args)> ReadSoap(HttpRequest request)
        {
            var doc = new XmlDocument();
            doc.LoadXml(await Body(request));
            var call = (XmlElement)doc.GetElementsByTagName("Body", SoapNs)[0].SelectSingleNode("*");
            var args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (XmlElement arg in call.ChildNodes.OfType<XmlElement>())
                args[arg.LocalName] = arg.GetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance") == "true" ? null : arg.InnerText;
            return (call.LocalName, call.NamespaceURI, args);
        }

        /// <summary>Answers &lt;opResponse&gt;&lt;opResult&gt;text&lt;/opResult&gt;&lt;/opResponse&gt;, or a fault for
        /// a null result (an operation the service does not have).</summary>
        public static Task Soap(HttpResponse response, string op, string ns, string result)
        {
            XElement body = result == null
                ? new XElement(XName.Get("Fault", SoapNs), new XElement("faultcode", "soap:Client"), new XElement("faultstring", "Unknown operation " + op))
                : new XElement(XName.Get(op + "Response", ns), new XElement(XName.Get(op + "Result", ns), result));
            response.StatusCode = result == null ? 500 : 200;
            response.ContentType = "text/xml; charset=utf-8";
            return response.WriteAsync("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body>"
                + body.ToString(SaveOptions.DisableFormatting) + "</soap:Body></soap:Envelope>");
        }
    }

    static class Signatures
    {
        /// <summary>The hash a client signs: SHA-256 of the invoice data as it was sent.</summary>
        public static byte[] Hash(string data)
        {
            return SHA256.HashData(Encoding.UTF8.GetBytes(data));
        }

        /// <summary>True when the base64 PKCS#1 signature of the hash was made with the company's key.</summary>
        public static bool Verify(X509Certificate2 company, byte[] hash, string signature)
        {
            try
            {
                using (RSA rsa = company.GetRSAPublicKey())
                    return rsa.VerifyHash(hash, Convert.FromBase64String(signature), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
            catch (Exception) { return false; }
        }

        /// <summary>True when the serial (hex, any case) is the company certificate's.</summary>
        public static bool IsCompany(X509Certificate2 company, string serial)
        {
            return company != null && string.Equals(company.SerialNumber, serial, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True when every XML signature in the signed document verifies with the company's key
        /// and the document without them is the one handed out to be signed.</summary>
        public static bool VerifyXml(X509Certificate2 company, string handedOut, string signedXml)
        {
            try
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                doc.LoadXml(signedXml);
                XmlElement[] sigs = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).OfType<XmlElement>().ToArray();
                using (RSA rsa = company.GetRSAPublicKey())
                    foreach (XmlElement sig in sigs)
                    {
                        var check = new IdSignedXml(doc);
                        check.LoadXml(sig);
                        if (!check.CheckSignature(rsa))
                            return false;
                    }
                foreach (XmlElement sig in sigs)
                    sig.ParentNode.RemoveChild(sig);
                var original = new XmlDocument { PreserveWhitespace = true };
                original.LoadXml(handedOut);
                return sigs.Length > 0 && Canonical(doc) == Canonical(original);
            }
            catch (Exception) { return false; }
        }

        /// <summary>Also finds Ids that are not XML names, such as an invoice's GUID.</summary>
        class IdSignedXml : SignedXml
        {
            public IdSignedXml(XmlDocument doc) : base(doc) { }

            public override XmlElement GetIdElement(XmlDocument document, string idValue)
            {
                return base.GetIdElement(document, idValue) ?? document.SelectSingleNode("//*[@Id='" + idValue.Replace("'", "") + "']") as XmlElement;
            }
        }

        static string Canonical(XmlDocument doc)
        {
            var c14n = new XmlDsigC14NTransform();
            c14n.LoadInput(doc);
            using (var reader = new StreamReader((Stream)c14n.GetOutput(typeof(Stream))))
                return reader.ReadToEnd();
        }
    }

    static class Pdf
    {
        /// <summary>A one-page PDF that prints the given lines.</summary>
        public static byte[] Make(params string[] lines)
        {
            var text = new StringBuilder("BT /F1 12 Tf 50 800 Td 16 TL");
            foreach (string line in lines)
                text.Append(" (").Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '");
            text.Append(" ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + Encoding.Latin1.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = Encoding.Latin1.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.Latin1.GetBytes(pdf.ToString());
        }
    }
}
