// Part of the e-invoice services stand-in (see Program.cs): CYBERBILL's /api/services/hddtws API. A login
// (Authentication/GetToken) gives the bearer token; an invoice is sent (GuiHoaDon/GuiHoaDon...) as a
// transaction, then signed by the server (KyHoaDon) or by the client (XuLyHoaDon/TaiXmlChuaKy, then
// GuiXmlDaKy), which gives it its number. Answers are {success, result}; a refused step has a result
// with maketqua other than "01" and the reason in motaketqua.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EInvoiceServices
{
    class Cyberbill : IService
    {
        const string Api = "/api/services/hddtws/";

        class Transaction
        {
            public string Id, Kind, Session, Xml;
            public JObject Data;
            public Transaction Cancels;
            public int No;
            public bool Cancelled;
        }

        readonly string user, password, taxCode;
        readonly X509Certificate2 company;
        readonly HashSet<string> tokens = new HashSet<string>();
        readonly Dictionary<string, Transaction> transactions = new Dictionary<string, Transaction>();
        int lastNo;

        public Cyberbill(IConfiguration cfg, X509Certificate2 company)
        {
            user = cfg["UserName"];
            password = cfg["Password"];
            taxCode = cfg["TaxCode"];
            this.company = company;
        }

        public async Task Handle(HttpContext ctx)
        {
            string path = ctx.Request.Path.Value;
            JObject body;
            try { body = JsonConvert.DeserializeObject<JObject>(await Wire.Body(ctx.Request)); }
            catch (JsonException) { body = null; }
            if (path == Api + "Authentication/GetToken")
            {
                if (body == null || (string)body["mst"] != taxCode || (string)body["username"] != user || (string)body["password"] != password)
                {
                    await Wire.Json(ctx.Response, new { success = false, result = (object)null, error = new { message = "Sai thông tin đăng nhập" } });
                    return;
                }
                string token = Guid.NewGuid().ToString("N");
                lock (tokens)
                    tokens.Add(token);
                await Wire.Json(ctx.Response, new { success = true, result = new { access_token = token } });
                return;
            }
            string auth = ctx.Request.Headers.Authorization.ToString();
            bool authorized;
            lock (tokens)
                authorized = auth.StartsWith("Bearer ") && tokens.Contains(auth.Substring(7));
            if (!path.StartsWith(Api) || !authorized)
            {
                await Wire.Json(ctx.Response, new { success = false, result = (object)null, error = new { message = "Unauthorized" } }, path.StartsWith(Api) ? 401 : 404);
                return;
            }
            object result;
            lock (transactions)
                result = Run(path.Substring(path.LastIndexOf('/') + 1), body);
            await Wire.Json(ctx.Response, new { success = true, result = result });
        }

        object Run(string op, JObject body)
        {
            if (body == null)
                return Refuse("Dữ liệu gửi lên không hợp lệ");
            Transaction tx;
            switch (op)
            {
                case "GuiHoaDonGoc":
                case "GuiHoaDonThayThe":
                case "GuiHoaDonDieuChinh":
                    return Open(op, body, null);
                case "GuiHoaDonHuyBo": // the invoice to cancel is named by its transaction code
                    if (!transactions.TryGetValue((string)body["magiaodich"] ?? "", out tx) || tx.No == 0 || tx.Cancels != null)
                        return Refuse("Không tìm thấy hóa đơn cần hủy");
                    if (tx.Cancelled)
                        return Refuse("Hóa đơn đã bị hủy");
                    return Open(op, body, tx);
                case "KyHoaDon":
                    if (!Find(body, out tx))
                        return Refuse("Không tìm thấy giao dịch");
                    return Complete(tx);
                case "TaiXmlChuaKy":
                    if (!Find(body, out tx))
                        return Refuse("Không tìm thấy giao dịch");
                    tx.Session = Guid.NewGuid().ToString("N");
                    tx.Xml = new XElement("HDon", new XElement("DLHDon", new XAttribute("Id", "DLHDon"), new XElement("MaGiaoDich", tx.Id),
                        new XElement("LoaiGiaoDich", tx.Kind), new XElement("DuLieu", tx.Data.ToString(Formatting.None)))).ToString(SaveOptions.DisableFormatting);
                    return new { maketqua = "01", magiaodich = tx.Id, maphiengiaodich = tx.Session, base64xml = Convert.ToBase64String(Encoding.UTF8.GetBytes(tx.Xml)) };
                case "GuiXmlDaKy":
                    if (!Find(body, out tx) || tx.Session == null || tx.Session != (string)body["maphiengiaodich"])
                        return Refuse("Phiên giao dịch không hợp lệ");
                    if (!Signatures.VerifyXml(company, tx.Xml, SignedXml((string)body["xmlDaKy"])))
                        return Refuse("Chữ ký số không hợp lệ");
                    return Complete(tx);
                case "TaiHoaDonPDF":
                    if (!transactions.TryGetValue((string)body["magiaodich"] ?? "", out tx) || tx.No == 0 || tx.Cancels != null)
                        return new { maketqua = "02", motaketqua = "Không tìm thấy hóa đơn" };
                    return new
                    {
                        maketqua = "01", motaketqua = "Thành công",
                        base64pdf = Convert.ToBase64String(Pdf.Make("CYBERBILL", "MST: " + taxCode, "So: " + tx.No, "Ma giao dich: " + tx.Id, tx.Cancelled ? "DA HUY" : ""))
                    };
                default:
                    return Refuse("Không hỗ trợ " + op);
            }
        }

        object Open(string kind, JObject data, Transaction cancels)
        {
            var tx = new Transaction { Id = Guid.NewGuid().ToString("N"), Kind = kind, Data = data, Cancels = cancels };
            transactions.Add(tx.Id, tx);
            return new { maketqua = "01", magiaodich = tx.Id, motaketqua = "Thành công" };
        }

        /// <summary>Signing issues the invoice with the next number; for a cancellation it cancels the
        /// invoice it names, whose number it answers.</summary>
        object Complete(Transaction tx)
        {
            if (tx.Cancels != null)
            {
                tx.Cancels.Cancelled = true;
                tx.No = tx.Cancels.No;
            }
            else
                tx.No = ++lastNo;
            return new { maketqua = "01", magiaodich = tx.Id, sohoadon = tx.No.ToString(), motaketqua = "Thành công" };
        }

        /// <summary>The open (not yet signed) transaction of the body's tax code and transaction code.</summary>
        bool Find(JObject body, out Transaction tx)
        {
            return transactions.TryGetValue((string)body["magiaodich"] ?? "", out tx) && (string)body["mst"] == taxCode && tx.No == 0;
        }

        /// <summary>The signed XML may come back as text or base64, like the unsigned one went out.</summary>
        static string SignedXml(string xml)
        {
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(xml ?? "")); }
            catch (FormatException) { return xml; }
        }

        static object Refuse(string reason)
        {
            return new { maketqua = "02", motaketqua = reason };
        }
    }
}
