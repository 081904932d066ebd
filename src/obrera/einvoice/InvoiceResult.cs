using System;

namespace obrera.einvoice
{
    [Serializable]
    public class InvoiceResult
    {
        public long PartnerInvoiceID;
        public String PartnerInvoiceStringID;
        public Guid InvoiceGUID;
        public String InvoiceForm;
        public String InvoiceSerial;
        public int InvoiceNo;

        /// <summary>
        /// Read together with MessLog, which carries the provider's text on error.
        /// </summary>
        public int Status;
        //-1: Error
        //0: Create On Db Success
        //1: Published (Success to send to CQT/Mobile UAT: Paid)

        public string MessLog;
    }
}
