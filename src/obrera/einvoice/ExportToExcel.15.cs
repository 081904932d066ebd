using Microsoft.Office.Interop.Excel;
using Serilog;
using Serilog.Events;
using System;
using System.Linq;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        private void S3TSOFT_DMVT_Running(string datainvoice)
        {
            try
            {
                XmlDocument invoiceXml = new XmlDocument();
                invoiceXml.LoadXml(datainvoice);
                XmlNodeList dsHHDVu = invoiceXml.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu");
                foreach (XmlNode item in dsHHDVu)
                {
                    // Only TChat "1" or "2" passes. A missing TChat node throws to the caller.
                    if (item.SelectSingleNode("TChat").InnerText is not ("1" or "2"))
                    {
                        continue;
                    }

                    // The dedup key is code plus name, e.g. "A1" + "Bolt" gives "A1Bolt". The same
                    // code with a different name gets its own row, and a line with neither is
                    // skipped.
                    var code = (item.SelectSingleNode("MHHDVu") != null ? item.SelectSingleNode("MHHDVu").InnerText : "")
                        + (item.SelectSingleNode("THHDVu") != null ? item.SelectSingleNode("THHDVu").InnerText : "");
                    if (string.IsNullOrEmpty(code) || CodeItems.Contains(code))
                    {
                        continue;
                    }
                    // The key is recorded before the cells are written; a line that fails
                    // mid-write throws to the caller and ends the export.
                    CodeItems.Add(code);

                    m_Sheet.Cells[m_LastRow, 1] = (item.SelectSingleNode("MHHDVu") != null ? item.SelectSingleNode("MHHDVu").InnerText.ToUpper() : "");
                    m_Sheet.Cells[m_LastRow, 2] = (item.SelectSingleNode("THHDVu") != null ? item.SelectSingleNode("THHDVu").InnerText : "");
                    m_Sheet.Cells[m_LastRow, 4] = (item.SelectSingleNode("DVTinh") != null ? item.SelectSingleNode("DVTinh").InnerText : "");
                    // The price goes to column 6 for a purchase invoice or column 7 for a sale,
                    // never both.
                    m_Sheet.Cells[m_LastRow, 6] = (!Excel_OutInvoice && item.SelectSingleNode("DGia") != null ? item.SelectSingleNode("DGia").InnerText : "");
                    m_Sheet.Cells[m_LastRow, 7] = (Excel_OutInvoice && item.SelectSingleNode("DGia") != null ? item.SelectSingleNode("DGia").InnerText : "");

                    m_Sheet.Cells[m_LastRow, 24] = "2";

                    m_Sheet.Cells[m_LastRow, 28] = "156";
                    m_Sheet.Cells[m_LastRow, 29] = "6321";
                    m_Sheet.Cells[m_LastRow, 30] = "5111";
                    m_Sheet.Cells[m_LastRow, 31] = "5211";
                    m_Sheet.Cells[m_LastRow, 32] = "5311";

                    m_Sheet.Cells[m_LastRow, 35] = (item.SelectSingleNode("TSuat") != null ? TSuat(item.SelectSingleNode("TSuat").InnerText) : "");
                    m_Sheet.Cells[m_LastRow, 36] = item.SelectSingleNode("TLCKhau") != null ? item.SelectSingleNode("TLCKhau").InnerText : "";

                    // Advance only after a full row is written, so the next item starts on a fresh
                    // row.
                    m_LastRow++;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
