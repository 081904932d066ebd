// Part of the e-invoice services stand-in (see Program.cs): EASYINVOICE's api/publish and api/business
// calls. Each request carries an Authentication header made afresh:
// base64(MD5(METHOD + unix time + nonce)):nonce:unix time:user:password. Answers are {Status, Message,
// Data}, Status 2 meaning success; a refused login is HTTP 401 and a missing PDF HTTP 404.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EInvoiceServices
{
    class EasyInvoice : IService
    {
        class Invoice
        {
            public string Kind, Xml, Digest, Pattern, Serial;
            public int No;
            public bool Cancelled;
        }

        readonly string user, password;
        readonly X509Certificate2 company;
        readonly HashSet<string> nonces = new HashSet<string>();
        readonly Dictionary<string, Invoice> invoices = new Dictionary<string, Invoice>(), pending = new Dictionary<string, Invoice>();
        int lastNo;

        public EasyInvoice(IConfiguration cfg, X509Certificate2 company)
        {
            user = cfg["UserName"];
            password = cfg["Password"];
            this.company = company;
        }

        public async Task Handle(HttpContext ctx)
        {
            string path = ctx.Request.Path.Value;
            int api = path.IndexOf("/api/");
            JObject body;
            try { body = JsonConvert.DeserializeObject<JObject>(await Wire.Body(ctx.Request)); }
            catch (JsonException) { body = null; }
            if (!Authenticated(ctx.Request.Method, ctx.Request.Headers["Authentication"]))
            {
                await Wire.Json(ctx.Response, Output(1, "Sai thông tin xác thực"), 401);
                return;
            }
            string op = api < 0 ? "" : path.Substring(api + 5);
            object output;
            lock (invoices)
                output = body == null ? Output(3, "Dữ liệu gửi lên không hợp lệ") : Run(op, body);
            if (output is byte[])
            {
                ctx.Response.ContentType = "application/pdf";
                await ctx.Response.Body.WriteAsync((byte[])output);
            }
            else // the PDF call answers a file, so its refusal is an HTTP error
                await Wire.Json(ctx.Response, output ?? Output(4, "Không tìm thấy " + op), output == null || op == "publish/getInvoicePdf" ? 404 : 200);
        }

        bool Authenticated(string method, string header)
        {
            string[] parts = (header ?? "").Split(':');
            if (parts.Length != 5 || parts[3] != user || parts[4] != password)
                return false;
            string hash = Convert.ToBase64String(MD5.HashData(Encoding.UTF8.GetBytes(method.ToUpper() + parts[2] + parts[1])));
            lock (nonces)
                return hash == parts[0] && nonces.Add(parts[1]);
        }

        object Run(string op, JObject body)
        {
            string key = (string)body["Ikey"] ?? "";
            Invoice invoice;
            switch (op)
            {
                case "publish/importAndPublishInvoice":
                    string error = Check("Importation", key, (string)body["XmlData"]);
                    if (error != null)
                        return Output(3, error);
                    invoice = new Invoice { Kind = "Importation", Xml = (string)body["XmlData"], Pattern = (string)body["Pattern"], Serial = (string)body["Serial"] };
                    return Issued(key, invoice);
                case "publish/externalGetDigestForImportation":
                case "publish/externalGetDigestForReplacement":
                case "publish/externalGetDigestForAdjustment":
                    string kind = op.Substring("publish/externalGetDigestFor".Length);
                    error = Check(kind, key, (string)body["XmlData"]);
                    if (error == null && (company == null || (string)body["CertString"] != Convert.ToBase64String(company.RawData)))
                        error = "Chứng thư số không khớp với chứng thư đã đăng ký";
                    if (error != null)
                        return Output(3, error);
                    invoice = new Invoice { Kind = kind, Xml = (string)body["XmlData"], Pattern = (string)body["Pattern"], Serial = (string)body["Serial"] };
                    invoice.Digest = Convert.ToBase64String(Signatures.Hash(invoice.Xml));
                    pending[key] = invoice;
                    return Output(2, "", new { invoice.Pattern, invoice.Serial, KeyInvoiceNo = new Dictionary<string, string>(), DigestData = new Dictionary<string, string> { { key, invoice.Digest } } });
                case "publish/externalWrapAndLaunchImportation":
                case "publish/externalWrapAndLaunchReplacement":
                case "publish/externalWrapAndLaunchAdjustment":
                    var numbers = new Dictionary<string, string>();
                    foreach (JProperty signature in ((body["Signature"] as JObject) ?? new JObject()).Properties())
                    {
                        if (!pending.TryGetValue(signature.Name, out invoice) || op != "publish/externalWrapAndLaunch" + invoice.Kind)
                            return Output(4, "Không tìm thấy hóa đơn " + signature.Name);
                        if (!Signatures.Verify(company, Convert.FromBase64String(invoice.Digest), (string)signature.Value))
                            return Output(3, "Chữ ký số không hợp lệ");
                    }
                    foreach (JProperty signature in ((JObject)body["Signature"]).Properties())
                    {
                        numbers[signature.Name] = Issue(signature.Name, pending[signature.Name]);
                        pending.Remove(signature.Name);
                    }
                    return Output(2, "", new { Pattern = body["Pattern"], Serial = body["Serial"], KeyInvoiceNo = numbers });
                case "publish/getInvoicePdf":
                    if (!invoices.TryGetValue((string)body["IKey"] ?? "", out invoice))
                        return Output(4, "Không tìm thấy hóa đơn");
                    return Pdf.Make("EASYINVOICE", "Mau so: " + invoice.Pattern, "Ky hieu: " + invoice.Serial, "So: " + invoice.No,
                        "Ikey: " + body["IKey"], invoice.Cancelled ? "DA HUY" : "");
                case "business/cancelInvoice":
                    if (!invoices.TryGetValue(key, out invoice))
                        return Output(4, "Không tìm thấy hóa đơn");
                    if (invoice.Cancelled)
                        return Output(3, "Hóa đơn đã bị hủy");
                    invoice.Cancelled = true;
                    return Output(2, "");
                default:
                    return null;
            }
        }

        /// <summary>A new invoice needs a new key; a replacement or adjustment re-issues the invoice of its key.</summary>
        string Check(string kind, string key, string xml)
        {
            Invoice issued;
            bool exists = invoices.TryGetValue(key, out issued);
            if (key == "" || (kind == "Importation") == exists)
                return kind == "Importation" ? "Ikey đã tồn tại hoặc trống" : "Không tìm thấy hóa đơn cần thay thế/điều chỉnh";
            if (exists && issued.Cancelled)
                return "Hóa đơn đã bị hủy";
            try { new XmlDocument().LoadXml(xml); }
            catch (Exception) { return "XmlData không hợp lệ"; }
            return null;
        }

        object Issued(string key, Invoice invoice)
        {
            string no = Issue(key, invoice);
            return Output(2, "", new { invoice.Pattern, invoice.Serial, KeyInvoiceNo = new Dictionary<string, string> { { key, no } } });
        }

        string Issue(string key, Invoice invoice)
        {
            invoice.No = ++lastNo;
            invoices[key] = invoice;
            return invoice.No.ToString();
        }

        static object Output(int status, string message, object data = null)
        {
            return new { Status = status, Message = message, Data = data };
        }
    }
}
