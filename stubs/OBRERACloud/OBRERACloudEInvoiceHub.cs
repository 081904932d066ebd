// Stand-in for OBRERA Cloud (see OBRERACloudServer.cs): its SignalR hub that takes the inbound
// invoice XML that EHOADON_InvoiceSending sends, and confirms each one it keeps.
using Microsoft.AspNetCore.SignalR;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml;

namespace OBRERACloud
{
    public class OBRERACloudEInvoiceHub : Hub
    {
        private readonly CloudStore m_Store;

        public OBRERACloudEInvoiceHub(CloudStore store)
        {
            m_Store = store;
        }

        /// <summary>
        /// data: {"a":account code,"b":database,"c":subsidiary,"d":xml file name,"e":invoice XML}.
        /// Answers the caller {"Code":1,"Data":file name} once the XML is kept, Code 0 when it
        /// is not XML.
        /// </summary>
        public async Task SendXmlInvoiceComming(string data)
        {
            JsonElement invoice = JsonDocument.Parse(data).RootElement;
            string xmlFilename = invoice.GetProperty("d").GetString();
            string xml = invoice.GetProperty("e").GetString();
            int code = 1;
            try
            {
                new XmlDocument().LoadXml(xml);
                m_Store.KeepInvoice(invoice.GetProperty("a").GetString(), invoice.GetProperty("b").GetString(),
                    invoice.GetProperty("c").GetString(), xmlFilename, xml);
            }
            catch (XmlException)
            {
                code = 0;
            }
            await Clients.Caller.SendAsync("ReceiveXmlInvoiceComming", JsonSerializer.Serialize(new { Code = code, Data = xmlFilename }));
        }
    }
}
