using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Serilog;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel 
    { 

        private void S3TCLOUD_DMDT_Running(string datainvoice)
        {
            string nmua = Excel_OutInvoice ? "NMua" : "NBan";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(datainvoice);
                // A party is known by its name and tax code together.
                string key = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//Ten")?.InnerText + "|" + (doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//MST") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//MST").InnerText : "");
                if (CodeItems.Contains(key)) { return; }
                else
                {
                    CodeItems.Add(key);
                }
                m_Sheet.Cells[m_LastRow, 1] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//MKHang") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//MKHang").InnerText.ToUpper() : doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//MST") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//MST").InnerText : "";
                m_Sheet.Cells[m_LastRow, 2] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//Ten") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//Ten").InnerText : "";
                m_Sheet.Cells[m_LastRow, 4] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//DChi") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//DChi").InnerText : "";
                m_Sheet.Cells[m_LastRow, 5] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//MST") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//MST").InnerText : "";
                m_Sheet.Cells[m_LastRow, 7] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//Website") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//Website").InnerText : "";
                m_Sheet.Cells[m_LastRow, 8] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//DCTDTu") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//DCTDTu").InnerText : "";
                m_Sheet.Cells[m_LastRow, 9] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//SDThoai") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//SDThoai").InnerText : "";
                m_Sheet.Cells[m_LastRow, 10] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//Fax") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//Fax").InnerText : "";
                m_Sheet.Cells[m_LastRow, 11] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//STKNHang") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//STKNHang").InnerText : "";
                m_Sheet.Cells[m_LastRow, 12] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//Ten") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//Ten").InnerText : "";
                m_Sheet.Cells[m_LastRow, 13] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//TNHang") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + nmua + "//TNHang").InnerText : "";
                m_Sheet.Cells[m_LastRow, 16] = Excel_OutInvoice ? "1" : "2";
                m_LastRow++;

            }
            catch (Exception) { throw; }
        }
    }
}
