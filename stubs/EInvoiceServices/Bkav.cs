// Part of the e-invoice services stand-in (see Program.cs): BKAV's WSPublicEHoaDon.asmx. One SOAP call
// carries the partner GUID and a command encoded with that partner's token (JSON, gzip, AES, base64,
// by the project's own CommandData/Convertor/SecurityData); the BKAVResult answer is encoded the same
// way. An unknown partner or a command that does not decode is answered in plain text.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using obrera.einvoice;

namespace EInvoiceServices
{
    class Bkav : IService
    {
        class Invoice
        {
            public InvoiceResult Result;
            public string Xml;
            public bool Cancelled;
        }

        readonly string partnerGuid, partnerToken, form, serial;
        readonly X509Certificate2 company;
        readonly Dictionary<Guid, Invoice> invoices = new Dictionary<Guid, Invoice>();

        public Bkav(IConfiguration cfg, X509Certificate2 company)
        {
            partnerGuid = cfg["PartnerGUID"];
            partnerToken = cfg["PartnerToken"];
            form = cfg["InvoiceForm"];
            serial = cfg["InvoiceSerial"];
            this.company = company;
        }

        public async Task Handle(HttpContext ctx)
        {
            var (op, ns, args) = await Wire.ReadSoap(ctx.Request);
            if (!ctx.Request.Path.Value.EndsWith("/WSPublicEHoaDon.asmx") || op != "ExecCommand")
            {
                await Wire.Soap(ctx.Response, op, ns, null);
                return;
            }
            byte[] zipped = null, plain = null;
            string json = null;
            CommandData cmd = null;
            string error = args.GetValueOrDefault("partnerGUID") == partnerGuid ? "" : "PartnerGUID";
            if (error == "") error = SecurityData.DecryptAES(args.GetValueOrDefault("CommandData"), partnerToken, out zipped);
            if (error == "") error = Convertor.Unzip(zipped, out plain);
            if (error == "") error = Convertor.GetString(plain, out json);
            if (error == "") error = Convertor.JsonToObject(json, out cmd);
            if (error != "")
            {
                await Wire.Soap(ctx.Response, op, ns, "Sai PartnerGUID hoặc PartnerToken!");
                return;
            }
            BKAVResult result;
            lock (invoices)
                result = Run(cmd);
            byte[] encrypted;
            Convertor.ObjectToJson(result, out json);
            Convertor.GetBytes(json, out plain);
            Convertor.Zip(plain, out zipped);
            SecurityData.EncryptAES(zipped, partnerToken, out encrypted);
            await Wire.Soap(ctx.Response, op, ns, Convert.ToBase64String(encrypted));
        }

        BKAVResult Run(CommandData cmd)
        {
            Invoice invoice;
            string error;
            switch (cmd.CommandType)
            {
                case 112: // create, 123 replace, 124 adjust: a new invoice from the XML either way
                case 123:
                case 124:
                    return Ok(new List<InvoiceResult> { Create(cmd.CommandObject as string) });
                case 805: // the XML to sign
                    var outputs = new List<InvoiceXmlOutput>();
                    foreach (InvoiceGUIDInput input in JsonConvert.DeserializeObject<List<InvoiceGUIDInput>>((string)cmd.CommandObject))
                    {
                        if (!invoices.TryGetValue(input.InvoiceGUID, out invoice))
                            return Error("Không tìm thấy hóa đơn " + input.InvoiceGUID);
                        outputs.Add(new InvoiceXmlOutput(input.InvoiceGUID, ToSign(invoice)) { InvoiceStatusID = invoice.Cancelled ? -1 : invoice.Result.Status, IsOriginal = true });
                    }
                    return Ok(outputs);
                case 501: // the signed XML back
                    var signed = new List<InvoiceResult>();
                    foreach (InvoiceXmlOutput output in JsonConvert.DeserializeObject<List<InvoiceXmlOutput>>((string)cmd.CommandObject))
                    {
                        if (!invoices.TryGetValue(output.InvoiceGUID, out invoice))
                            return Error("Không tìm thấy hóa đơn " + output.InvoiceGUID);
                        if (!Signatures.VerifyXml(company, ToSign(invoice), output.DataXML))
                            return Error("Chữ ký số không hợp lệ " + output.InvoiceGUID);
                        invoice.Result.Status = 1;
                        signed.Add(invoice.Result);
                    }
                    return Ok(signed);
                case 201: // cancel
                    if ((error = Find(cmd.CommandObject, out invoice)) != "")
                        return Error(error);
                    if (invoice.Cancelled)
                        return Error("Hóa đơn đã bị hủy " + invoice.Result.InvoiceGUID);
                    invoice.Cancelled = true;
                    return Ok(new List<InvoiceResult> { invoice.Result });
                case 808: // the PDF, base64 in MessLog
                    if ((error = Find(cmd.CommandObject, out invoice)) != "")
                        return Error(error);
                    InvoiceResult pdf = JsonConvert.DeserializeObject<InvoiceResult>(JsonConvert.SerializeObject(invoice.Result));
                    pdf.MessLog = Convert.ToBase64String(Pdf.Make("BKAV", "Mau so: " + form, "Ky hieu: " + serial, "So: " + pdf.InvoiceNo,
                        "InvoiceGUID: " + pdf.InvoiceGUID, invoice.Cancelled ? "DA HUY" : ""));
                    return Ok(new List<InvoiceResult> { pdf });
                default:
                    return Error("Không hỗ trợ lệnh " + cmd.CommandType);
            }
        }

        /// <summary>A well-formed invoice XML is numbered and kept; anything else comes back with an empty
        /// InvoiceGUID and the reason in MessLog.</summary>
        InvoiceResult Create(string xml)
        {
            try
            {
                new XmlDocument().LoadXml(xml);
            }
            catch (Exception ex)
            {
                return new InvoiceResult { Status = -1, MessLog = "XMLData không hợp lệ: " + ex.Message };
            }
            var invoice = new Invoice
            {
                Xml = xml,
                Result = new InvoiceResult { InvoiceGUID = Guid.NewGuid(), InvoiceForm = form, InvoiceSerial = serial, InvoiceNo = invoices.Count + 1 }
            };
            invoices.Add(invoice.Result.InvoiceGUID, invoice);
            return invoice.Result;
        }

        /// <summary>The XML the client signs: a TT32 invoice (holding inv:invoiceData) as it was sent, a
        /// TT78 one with its DLHDon given the invoice's GUID as Id and an empty DSCKS/NBan for the seller's
        /// signature.</summary>
        static string ToSign(Invoice invoice)
        {
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(invoice.Xml);
            if (doc.GetElementsByTagName("inv:invoiceData").Count > 0)
                return invoice.Xml;
            var data = (XmlElement)(doc.SelectSingleNode("//DLHDon") ?? doc.DocumentElement);
            data.SetAttribute("Id", invoice.Result.InvoiceGUID.ToString());
            if (doc.SelectSingleNode("//DSCKS/NBan") == null)
                doc.DocumentElement.AppendChild(doc.CreateElement("DSCKS")).AppendChild(doc.CreateElement("NBan"));
            return doc.OuterXml;
        }

        /// <summary>Cancel and PDF are sent the whole request; the invoice is the one of its InvoiceGUID.</summary>
        string Find(object request, out Invoice invoice)
        {
            invoice = null;
            Guid guid;
            if (!Guid.TryParse((string)(request as JObject)?["InvoiceGUID"], out guid) || !invoices.TryGetValue(guid, out invoice))
                return "Không tìm thấy hóa đơn " + (request as JObject)?["InvoiceGUID"];
            return "";
        }

        static BKAVResult Ok(object value)
        {
            return new BKAVResult { Status = BKAVResult.Ok, Object = value };
        }

        static BKAVResult Error(string message)
        {
            return new BKAVResult { Status = BKAVResult.Error, Object = message };
        }
    }
}
