using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Serilog;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;

namespace obrera.einvoice
{
    public partial class ExportToExcel 
    { 

		/// <summary>
		/// Writes the header of the customer list import template and resets m_LastRow so data
		/// starts on row 3.
		/// </summary>
		private void S3TCLOUD_DMDT_Start()
		{
			int col = 1;
            // Text format keeps codes, tax numbers and phone numbers as typed, so Excel does not
            // strip leading zeros or switch to scientific notation.
            m_Sheet.Columns[1].NumberFormat = "@";
            m_Sheet.Columns[2].NumberFormat = "@";
			m_Sheet.Columns[4].NumberFormat = "@";
			m_Sheet.Columns[5].NumberFormat = "@";
			m_Sheet.Columns[7].NumberFormat = "@";
			m_Sheet.Columns[8].NumberFormat = "@";
			m_Sheet.Columns[9].NumberFormat = "@";
			m_Sheet.Columns[10].NumberFormat = "@";
			m_Sheet.Columns[11].NumberFormat = "@";
			m_Sheet.Columns[12].NumberFormat = "@";
			m_Sheet.Columns[13].NumberFormat = "@";
			m_Sheet.Columns[16].NumberFormat = "@";
			// Red columns mark the fields the import requires: code, name, group and customer
			// type. Each column is coloured before col moves on.
			m_Sheet.Columns[col].Font.Color = Excel.XlRgbColor.rgbRed;
			m_Sheet.Cells[2, col++] = "MÃ ĐỐI TƯỢNG";
			m_Sheet.Columns[col].Font.Color = Excel.XlRgbColor.rgbRed;
			m_Sheet.Cells[2, col++] = "TÊN ĐỐI TƯỢNG";
			m_Sheet.Cells[2, col++] = "TÊN TIẾNG ANH";
			m_Sheet.Cells[2, col++] = "ĐỊA CHỈ";
			m_Sheet.Cells[2, col++] = "MÃ SỐ THUẾ";
			m_Sheet.Cells[2, col++] = "ĐỐI TÁC";
			m_Sheet.Cells[2, col++] = "WEBSITE";
			m_Sheet.Cells[2, col++] = "EMAIL";
			m_Sheet.Cells[2, col++] = "ĐIỆN THOẠI";
			m_Sheet.Cells[2, col++] = "FAX";
			m_Sheet.Cells[2, col++] = "TÀI KHOẢN NGÂN HÀNG";
			m_Sheet.Cells[2, col++] = "CHỦ TÀI KHOẢN";
			m_Sheet.Cells[2, col++] = "TÊN NGÂN HÀNG";
			m_Sheet.Cells[2, col++] = "TÊN THÀNH PHỐ";
			m_Sheet.Columns[col].Font.Color = Excel.XlRgbColor.rgbRed;
			m_Sheet.Cells[2, col++] = "NHÓM ĐỐI TƯỢNG";
			m_Sheet.Columns[col].Font.Color = Excel.XlRgbColor.rgbRed;
			m_Sheet.Cells[2, col++] = "LOẠI KHÁCH HÀNG";
			// col - 1 is the last header column written, since col was incremented after the final
			// header.
			m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[2, col - 1]].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
			m_Sheet.Range[m_Sheet.Cells[2, 1], m_Sheet.Cells[2, col - 1]].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
			// Row 1 holds an identifying marker and is hidden and locked below, so it must stay in
			// row 1.
			m_Sheet.Cells[1, 1] = Excel_Code + "@soldeLin.vn";
			// All columns are unlocked first, so only rows 1 and 2 stay locked if the sheet is
			// protected.
			m_Sheet.Columns.EntireColumn.Locked = false;
			m_Sheet.Rows[1].Hidden = true;
			m_Sheet.Rows[1].Locked = true;
			m_Sheet.Rows[2].Locked = true;
			m_LastRow = 3;
			CodeItems = new List<string>();
		}

        private void S3TCLOUD_DMDT_Running(string datainvoice)
        {
            string partner = Excel_OutInvoice ? "NMua" : "NBan";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(datainvoice);
                // A party is known by its name and tax code together.
                string key = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten")?.InnerText + "|" + (doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST").InnerText : "");
                if (CodeItems.Contains(key)) { return; }
                else
                {
                    CodeItems.Add(key);
                }
                m_Sheet.Cells[m_LastRow, 1] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MKHang") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MKHang").InnerText.ToUpper() : doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST").InnerText : "";
                m_Sheet.Cells[m_LastRow, 2] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten").InnerText : "";
                m_Sheet.Cells[m_LastRow, 4] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DChi") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DChi").InnerText : "";
                m_Sheet.Cells[m_LastRow, 5] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST").InnerText : "";
                m_Sheet.Cells[m_LastRow, 7] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Website") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Website").InnerText : "";
                m_Sheet.Cells[m_LastRow, 8] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DCTDTu") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DCTDTu").InnerText : "";
                m_Sheet.Cells[m_LastRow, 9] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//SDThoai") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//SDThoai").InnerText : "";
                m_Sheet.Cells[m_LastRow, 10] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Fax") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Fax").InnerText : "";
                m_Sheet.Cells[m_LastRow, 11] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//STKNHang") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//STKNHang").InnerText : "";
                m_Sheet.Cells[m_LastRow, 12] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten").InnerText : "";
                m_Sheet.Cells[m_LastRow, 13] = doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//TNHang") != null ? doc.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//TNHang").InnerText : "";
                m_Sheet.Cells[m_LastRow, 16] = Excel_OutInvoice ? "1" : "2";
                m_LastRow++;

            }
            catch (Exception) { throw; }
        }
    }
}
