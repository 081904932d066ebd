// Part of the e-invoice services stand-in (see Program.cs): FPT's invoice API under api/invoice/, with
// Basic auth. publish issues an invoice that the service signs; hash and then sign issue one signed
// by the client; cancel and pdf take the invoice's id. Answers are {code, message, data}, code 0
// meaning success; a refused login is HTTP 401.
using System;
using System.Collections.Generic;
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
    class Fpt : IService
    {
        class Invoice
        {
            public string Id, Xml, Hash;
            public int No;
            public bool Cancelled;
        }

        readonly string user, password, taxCode;
        readonly X509Certificate2 company;
        readonly Dictionary<string, Invoice> invoices = new Dictionary<string, Invoice>();
        int lastNo;

        public Fpt(IConfiguration cfg, X509Certificate2 company)
        {
            user = cfg["UserName"];
            password = cfg["Password"];
            taxCode = cfg["TaxCode"];
            this.company = company;
        }

        public async Task Handle(HttpContext ctx)
        {
            JObject body;
            try { body = JsonConvert.DeserializeObject<JObject>(await Wire.Body(ctx.Request)); }
            catch (JsonException) { body = null; }
            if (ctx.Request.Headers.Authorization != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)))
            {
                await Wire.Json(ctx.Response, new { code = 401, message = "Sai tên đăng nhập hoặc mật khẩu" }, 401);
                return;
            }
            object answer;
            lock (invoices)
                answer = body == null ? Answer(1, "Dữ liệu gửi lên không hợp lệ") : (string)body["taxCode"] != taxCode ? Answer(2, "Mã số thuế không đúng")
                    : Run(ctx.Request.Path.Value, body);
            await Wire.Json(ctx.Response, answer ?? Answer(404, "Không tìm thấy"), answer == null ? 404 : 200);
        }

        object Run(string path, JObject body)
        {
            Invoice invoice;
            switch (path)
            {
                case "/api/invoice/publish":
                case "/api/invoice/hash":
                    invoice = new Invoice { Id = Guid.NewGuid().ToString("N"), Xml = (string)body["xmlData"] };
                    try { new XmlDocument().LoadXml(invoice.Xml); }
                    catch (Exception) { return Answer(3, "Dữ liệu hóa đơn không hợp lệ"); }
                    invoices.Add(invoice.Id, invoice);
                    if (path == "/api/invoice/publish")
                        return Issue(invoice);
                    if (company == null || (string)body["certificate"] != Convert.ToBase64String(company.RawData))
                        return Answer(5, "Chứng thư số không khớp với chứng thư đã đăng ký");
                    invoice.Hash = Convert.ToBase64String(Signatures.Hash(invoice.Xml));
                    return Answer(0, "", new { id = invoice.Id, hash = invoice.Hash });
                case "/api/invoice/sign":
                    if (!invoices.TryGetValue((string)body["id"] ?? "", out invoice) || invoice.Hash == null || invoice.No != 0)
                        return Answer(4, "Không tìm thấy hóa đơn chờ ký");
                    if (!Signatures.Verify(company, Convert.FromBase64String(invoice.Hash), (string)body["signature"]))
                        return Answer(6, "Chữ ký số không hợp lệ");
                    return Issue(invoice);
                case "/api/invoice/cancel":
                case "/api/invoice/pdf":
                    if (!invoices.TryGetValue((string)body["id"] ?? "", out invoice) || invoice.No == 0)
                        return Answer(4, "Không tìm thấy hóa đơn");
                    if (path == "/api/invoice/pdf")
                        return Answer(0, "", new { id = invoice.Id, pdf = Convert.ToBase64String(Pdf.Make("FPT", "MST: " + taxCode, "So: " + invoice.No, "Id: " + invoice.Id, invoice.Cancelled ? "DA HUY" : "")) });
                    if (invoice.Cancelled)
                        return Answer(7, "Hóa đơn đã bị hủy");
                    invoice.Cancelled = true;
                    return Answer(0, "", new { id = invoice.Id, status = "cancelled" });
                default:
                    return null;
            }
        }

        object Issue(Invoice invoice)
        {
            invoice.No = ++lastNo;
            return Answer(0, "", new { id = invoice.Id, taxCode = taxCode, number = invoice.No });
        }

        static object Answer(int code, string message, object data = null)
        {
            return new { code = code, message = message, data = data };
        }
    }
}
