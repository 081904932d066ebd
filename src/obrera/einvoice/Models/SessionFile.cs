using Newtonsoft.Json;
using System.Collections.Generic;

namespace obrera.einvoice.Models
{
    /// <summary>
    /// The session file EHOADON_MainBody's "Lưu" writes, under the keys its readers use:
    /// ButtonRestore_Click, OBRERACloudHub.SendXmlInvoice and EHOADON_InvoiceSending.RestoreData.
    /// Invoice lists are serialized to strings first, so the file nests JSON text inside JSON.
    /// </summary>
    public static class SessionFile
    {
        /// <summary>
        /// One export list (Details entry): its list code, name and flags with its invoices.
        /// </summary>
        public static object List(object code, string name, bool ctktIsTrue, bool groupByVAT, IEnumerable<HoaDon> invoices)
        {
            return new { Code = code, Name = name, GroupByVAT = groupByVAT, CTKTIsTrue = ctktIsTrue, Invoices = JsonConvert.SerializeObject(invoices) };
        }

        public static string Write(string taxCode, InvoiceFilterModel filter, IEnumerable<HoaDon> invoices, List<dynamic> lists)
        {
            return JsonConvert.SerializeObject(new { Code = taxCode, Software = filter.ACSoftType, InvoiceType = filter.Type, FromDate = filter.StartTime, ToDate = filter.EndTime, Invoices = JsonConvert.SerializeObject(invoices), Details = JsonConvert.SerializeObject(lists) });
        }
    }
}
