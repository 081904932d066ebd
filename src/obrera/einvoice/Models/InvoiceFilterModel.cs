using System;

namespace obrera.einvoice.Models
{
    /// <summary>
    /// The invoice query of a tax-code tab. Type is 0 for inbound (purchase) and 1 for outbound
    /// (sold) invoices; Status is false when the filter dialog was cancelled.
    /// </summary>
    public class InvoiceFilterModel
    {
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public DateTime? RunningStartTime { get; set; }
        public DateTime? RunningEndTime { get; set; }
        public int Type { get; set; }
        public AccountingSoftware ACSoftType { get; set; }
        public bool Status { get; set; }
        public string Ms_Thue { get; set; }
    }
}
