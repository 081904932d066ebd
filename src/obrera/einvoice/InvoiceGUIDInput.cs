/*
 * Wraps one invoice GUID so that a list of them serializes as a JSON command payload.
 */
using System;

namespace obrera.einvoice
{
    [Serializable]
    public class InvoiceGUIDInput
    {
        public InvoiceGUIDInput() { }

        public InvoiceGUIDInput(Guid invoiceGUID)
        {
            InvoiceGUID = invoiceGUID;
        }

        public Guid InvoiceGUID;
    }
}
