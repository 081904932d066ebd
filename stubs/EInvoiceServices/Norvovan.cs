// Part of the e-invoice services stand-in (see Program.cs): NORVOVAN's PublishService.asmx,
// BusinessService.asmx and Portalservice.asmx over SOAP 1.1 (https only, as its client's binding).
// Invoice batches are <Invoices><Inv><key>..</key>..</Inv>..</Invoices>; results are "OK:..." or the
// "ERR:n" codes its client's dictionary names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace EInvoiceServices
{
    class Norvovan : IService
    {
        class Invoice
        {
            public string Key, Xml, Hash, Pattern, Serial, State = "";
            public int Id, No, Type;
            public Invoice Old;
        }

        readonly string account, acPass, user, password, pattern, serial;
        readonly X509Certificate2 company;
        readonly List<Invoice> invoices = new List<Invoice>(), pending = new List<Invoice>();
        int lastId;

        public Norvovan(IConfiguration cfg, X509Certificate2 company)
        {
            account = cfg["Account"];
            acPass = cfg["ACpass"];
            user = cfg["UserName"];
            password = cfg["Password"];
            pattern = cfg["Pattern"];
            serial = cfg["Serial"];
            this.company = company;
        }

        public async Task Handle(HttpContext ctx)
        {
            var (op, ns, a) = await Wire.ReadSoap(ctx.Request);
            string service = ctx.Request.Path.Value.Trim('/').ToLower(), result;
            lock (invoices)
                result = Run(service + "/" + op, a);
            await Wire.Soap(ctx.Response, op, ns, result);
        }

        string Run(string call, Dictionary<string, string> a)
        {
            string Arg(string name) => a.GetValueOrDefault(name);
            if (call == "portalservice.asmx/downloadInvPDFNoPay")
            {
                if (Arg("userName") != user || Arg("userPass") != password)
                    return "ERR:1";
                string[] token = (Arg("token") ?? "").Split(';');
                int no;
                if (token.Length != 3 || !int.TryParse(token[2], out no))
                    return "ERR:4";
                Invoice invoice = invoices.FirstOrDefault(i => i.Pattern == token[0] && i.Serial == token[1] && i.No == no);
                return invoice == null ? "ERR:2" : Convert.ToBase64String(Pdf.Make("NORVOVAN", "Mau so: " + invoice.Pattern, "Ky hieu: " + invoice.Serial,
                    "So: " + invoice.No, "Fkey: " + invoice.Key, invoice.State == "" ? "" : invoice.State.ToUpper()));
            }
            if (Arg("Account") != account || Arg("ACpass") != acPass || (Arg("username") ?? Arg("userName")) != user || (Arg("password") ?? Arg("pass") ?? Arg("userPass")) != password)
                return "ERR:1";
            if (Arg("pattern") != null && Arg("pattern") != pattern || Arg("serial") != null && Arg("serial") != serial)
                return "ERR:20";
            XElement data;
            try { data = XElement.Parse(Arg("xmlInvData") ?? Arg("xmlData") ?? "<Invoices/>"); }
            catch (XmlException) { return "ERR:3"; }
            Invoice old;
            string error;
            switch (call)
            {
                case "publishservice.asmx/ImportAndPublishInv":
                    return Batch(data, 0, null, out List<Invoice> batch) ?? Issue(batch);
                case "businessservice.asmx/AdjustInvoiceAction":
                case "businessservice.asmx/ReplaceInvoiceAction":
                    old = invoices.FirstOrDefault(i => i.Key == Arg("fkey"));
                    error = old == null || old.State == "cancelled" ? "ERR:2" : old.State != "" ? "ERR:8" : null;
                    return error ?? Batch(data, call.Contains("Adjust") ? 1 : 2, old, out batch) ?? Issue(batch);
                case "businessservice.asmx/cancelInv":
                    old = invoices.FirstOrDefault(i => i.Key == Arg("fkey") && i.State != "cancelled");
                    if (old == null)
                        return "ERR:2";
                    old.State = "cancelled";
                    return "OK:" + old.Key;
                case "publishservice.asmx/CancelInvoiceWithToken":
                    var keys = data.Elements("Inv").Select(i => (string)i.Element("key")).ToList();
                    List<Invoice> cancel = invoices.Where(i => keys.Contains(i.Key) && i.State != "cancelled").ToList();
                    if (keys.Count == 0 || cancel.Count != keys.Count)
                        return "ERR:2";
                    cancel.ForEach(i => i.State = "cancelled");
                    return "OK:" + string.Join(",", keys);
                case "publishservice.asmx/getHashInvWithToken":
                    // Without a certificate serial the server signs and issues the batch itself.
                    int type = int.Parse(Arg("type") ?? "0");
                    old = null;
                    if (type >= 1 && type <= 3 && (error = Old(Arg("invToken"), out old)) != null)
                        return error;
                    if (company == null)
                        return "ERR:22";
                    if (Arg("serialCert") != null && !Signatures.IsCompany(company, Arg("serialCert")))
                        return "ERR:24";
                    if ((error = Batch(data, type, old, out batch)) != null)
                        return error;
                    if (Arg("serialCert") == null)
                        return Issue(batch);
                    pending.AddRange(batch);
                    return new XElement("Invoices", batch.Select(i => new XElement("Inv", new XElement("key", i.Key), new XElement("idInv", i.Id), new XElement("hashValue", i.Hash))))
                        .ToString(SaveOptions.DisableFormatting);
                case "publishservice.asmx/publishInvWithToken":
                case "publishservice.asmx/AdjustReplaceInvWithToken":
                    if (!Signatures.IsCompany(company, (string)data.Element("SerialCert")))
                        return "ERR:24";
                    batch = new List<Invoice>();
                    foreach (XElement inv in data.Elements("Inv"))
                    {
                        Invoice signed = pending.FirstOrDefault(i => i.Id.ToString() == (string)inv.Element("idInv") && i.Key == (string)inv.Element("key")
                            && (call.EndsWith("/publishInvWithToken") ? i.Type == 0 : i.Type.ToString() == Arg("type")));
                        if (signed == null)
                            return "ERR:5";
                        if (!Signatures.Verify(company, Convert.FromBase64String(signed.Hash), (string)inv.Element("signValue")))
                            return "ERR:24";
                        batch.Add(signed);
                    }
                    if (batch.Count == 0)
                        return "ERR:3";
                    if (batch[0].Old != null && ((error = Old((string)data.Element("PatternOld") + ";" + (string)data.Element("SerialOld") + ";" + (string)data.Element("NoOlde"), out old)) != null || old != batch[0].Old))
                        return error ?? "ERR:2";
                    pending.RemoveAll(batch.Contains);
                    return Issue(batch);
                case "publishservice.asmx/rolBackWithToken":
                    string[] ids = (Arg("id") ?? "").Split(';');
                    pending.RemoveAll(i => ids.Contains(i.Id.ToString()));
                    return "OK";
                default:
                    return null;
            }
        }

        /// <summary>The invoices of a batch, each with a key not used before and the hash of its data.</summary>
        string Batch(XElement data, int type, Invoice old, out List<Invoice> batch)
        {
            batch = data.Elements("Inv").Select(inv => new Invoice
            {
                Id = ++lastId, Key = (string)inv.Element("key"), Xml = inv.ToString(SaveOptions.DisableFormatting), Type = type, Old = old,
                Pattern = pattern, Serial = serial
            }).ToList();
            batch.ForEach(i => i.Hash = Convert.ToBase64String(Signatures.Hash(i.Xml)));
            if (batch.Count == 0 || batch.Any(i => string.IsNullOrEmpty(i.Key)))
                return "ERR:3";
            if (batch.Select(i => i.Key).Distinct().Count() != batch.Count || batch.Any(i => invoices.Concat(pending).Any(x => x.Key == i.Key)))
                return "ERR:30";
            return null;
        }

        /// <summary>The invoice an adjustment or replacement names as "pattern;serial;number".</summary>
        string Old(string token, out Invoice old)
        {
            string[] parts = (token ?? "").Split(';');
            int no;
            old = null;
            if (parts.Length != 3 || !int.TryParse(parts[2], out no))
                return "ERR:4";
            if (parts[0] != pattern)
                return "ERR:19";
            old = invoices.FirstOrDefault(i => i.Pattern == parts[0] && i.Serial == parts[1] && i.No == no);
            return old == null || old.State == "cancelled" ? "ERR:2" : old.State != "" ? "ERR:8" : null;
        }

        /// <summary>Numbers the batch: "OK:pattern;serial-key_no,key_no"; an adjusted or replaced invoice is marked so.</summary>
        string Issue(List<Invoice> batch)
        {
            foreach (Invoice invoice in batch)
            {
                invoice.No = invoices.Count + 1;
                invoices.Add(invoice);
                if (invoice.Old != null)
                    invoice.Old.State = invoice.Type == 1 ? "adjusted" : "replaced";
            }
            return "OK:" + pattern + ";" + serial + "-" + string.Join(",", batch.Select(i => i.Key + "_" + i.No));
        }
    }
}
