using System;

namespace obrera.einvoice
{
    [Serializable]
    public class InvoiceXmlOutput
    {
        public InvoiceXmlOutput() { }

        public InvoiceXmlOutput(Guid invoiceGUID, string xml)
        {
            InvoiceGUID = invoiceGUID;
            DataXML = xml;
        }

        public Guid InvoiceGUID;
        public String DataXML;

        /// <summary>
        /// Carried through signing unchanged; SignXml never reads it.
        /// </summary>
        public int InvoiceStatusID;
        //-1: Cancel
        //0: Create On Db Staff 
        //1: Create On Db Admin 
        //2: Published
        //3: Adjust   

        public bool IsOriginal;


    }
}
