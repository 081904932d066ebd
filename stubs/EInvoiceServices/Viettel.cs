// Part of the e-invoice services stand-in (see Program.cs): VIETTEL's invoice API. Mode 32 clients call
// /InvoiceAPI/InvoiceWS/... with Basic auth; the others log in at /auth/login and call
// /services/einvoiceapplication/api/InvoiceAPI/InvoiceWS/... with the access_token cookie. Answers are
// {errorCode, description, result}; errorCode null means success.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EInvoiceServices
{
    class Viettel : IService
    {
        const string Basic = "/InvoiceAPI/InvoiceWS/", WithToken = "/services/einvoiceapplication/api/InvoiceAPI/InvoiceWS/";

        class Invoice
        {
            public object Result;
            public string Series;
            public int No;
            public bool Cancelled;
        }

        readonly string user, password, taxCode;
        readonly X509Certificate2 company;
        readonly HashSet<string> tokens = new HashSet<string>();
        readonly Dictionary<string, string> pending = new Dictionary<string, string>();
        readonly Dictionary<string, Invoice> invoices = new Dictionary<string, Invoice>();

        public Viettel(IConfiguration cfg, X509Certificate2 company)
        {
            user = cfg["UserName"];
            password = cfg["Password"];
            taxCode = cfg["TaxCode"];
            this.company = company;
        }

        public async Task Handle(HttpContext ctx)
        {
            string path = ctx.Request.Path.Value, body = await Wire.Body(ctx.Request);
            if (path == "/auth/login")
            {
                JObject login = Parse(body);
                if (login == null || (string)login["username"] != user || (string)login["password"] != password)
                {
                    await Wire.Json(ctx.Response, new { error = "invalid_grant", error_description = "Sai tên đăng nhập hoặc mật khẩu" }, 401);
                    return;
                }
                string token = Guid.NewGuid().ToString("N");
                lock (tokens)
                    tokens.Add(token);
                await Wire.Json(ctx.Response, new { access_token = token, token_type = "bearer" });
                return;
            }
            bool authorized;
            if (path.StartsWith(Basic))
                authorized = ctx.Request.Headers.Authorization == "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            else if (path.StartsWith(WithToken))
                lock (tokens)
                    authorized = tokens.Contains(ctx.Request.Cookies["access_token"] ?? "");
            else
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            if (!authorized)
            {
                await Wire.Json(ctx.Response, Fail("401", "Unauthorized"), 401);
                return;
            }
            string[] call = path.Substring(path.StartsWith(Basic) ? Basic.Length : WithToken.Length).Split('/');
            object reply;
            lock (invoices)
                reply = Run(call[0], call.Length > 1 ? call[1] : null, body);
            if (reply == null)
                ctx.Response.StatusCode = 404;
            else
                await Wire.Json(ctx.Response, reply);
        }

        object Run(string op, string tax, string body)
        {
            JObject json;
            Invoice invoice;
            switch (op)
            {
                case "createInvoice":
                    if (tax != taxCode)
                        return Fail("400", "Mã số thuế người bán không đúng");
                    json = Parse(body);
                    if (!(json?["generalInvoiceInfo"] is JObject))
                        return Fail("400", "Dữ liệu hóa đơn không hợp lệ");
                    return Issue(json);
                case "createInvoiceUsbTokenGetHash":
                    if (tax != taxCode)
                        return Fail("400", "Mã số thuế người bán không đúng");
                    json = Parse(body);
                    if (!(json?["generalInvoiceInfo"] is JObject))
                        return Fail("400", "Dữ liệu hóa đơn không hợp lệ");
                    if (!Signatures.IsCompany(company, (string)json["generalInvoiceInfo"]["certificateSerial"]))
                        return Fail("400", "Chứng thư số chưa đăng ký với hệ thống");
                    string hash = Convert.ToBase64String(Signatures.Hash(body));
                    pending[hash] = body;
                    return new { errorCode = (string)null, description = (string)null, result = new { supplierTaxCode = tax, hashString = hash } };
                case "createInvoiceUsbTokenInsertSignature":
                    json = Parse(body);
                    string data;
                    if (tax != taxCode || json == null || !pending.TryGetValue((string)json["hashString"] ?? "", out data))
                        return Fail("404", "Không tìm thấy hóa đơn của chuỗi hash");
                    if (!Signatures.Verify(company, Convert.FromBase64String((string)json["hashString"]), (string)json["signature"]))
                        return Fail("400", "Chữ ký số không hợp lệ");
                    pending.Remove((string)json["hashString"]);
                    return Issue(Parse(data));
                case "cancelTransactionInvoice":
                    if (!Find(body, out invoice))
                        return Fail("404", "Không tìm thấy hóa đơn");
                    if (invoice.Cancelled)
                        return Fail("400", "Hóa đơn đã bị hủy");
                    invoice.Cancelled = true;
                    return new { errorCode = (string)null, description = (string)null };
                case "createExchangeInvoiceFile":
                    if (!Find(body, out invoice))
                        return Fail("404", "Không tìm thấy hóa đơn");
                    string number = invoice.Series + invoice.No;
                    return new
                    {
                        errorCode = (string)null, description = (string)null, fileName = number + ".pdf",
                        fileToBytes = Convert.ToBase64String(Pdf.Make("VIETTEL", "MST: " + taxCode, "So: " + number, invoice.Cancelled ? "DA HUY" : ""))
                    };
                default:
                    return null;
            }
        }

        object Issue(JObject invoiceData)
        {
            var invoice = new Invoice { Series = (string)invoiceData["generalInvoiceInfo"]["invoiceSeries"] ?? "", No = invoices.Count + 1 };
            string id = Guid.NewGuid().ToString("N").ToUpper();
            invoice.Result = new { supplierTaxCode = taxCode, invoiceNo = invoice.Series + invoice.No, transactionID = id, reservationCode = id.Substring(0, 10) };
            invoices.Add(invoice.Series + invoice.No, invoice);
            return new { errorCode = (string)null, description = (string)null, result = invoice.Result };
        }

        /// <summary>Cancel and download send a form naming the seller's tax code and the invoice number.</summary>
        bool Find(string form, out Invoice invoice)
        {
            var fields = QueryHelpers.ParseQuery(form);
            invoice = null;
            return fields["supplierTaxCode"] == taxCode && invoices.TryGetValue(fields["invoiceNo"].ToString(), out invoice);
        }

        static object Fail(string code, string description)
        {
            return new { errorCode = code, description = description, result = (object)null };
        }

        static JObject Parse(string json)
        {
            try { return JsonConvert.DeserializeObject<JObject>(json); }
            catch (JsonException) { return null; }
        }
    }
}
