using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {

        /// <summary>
        /// Prepares a fresh sheet for the customer and partner catalogue: headers in row 1 and data
        /// from row 2.
        /// </summary>
        private void S3TSOFT_DMDT_Start()
        {
            int i = 1;
            // Text format is set before any data is written, so codes, tax numbers and phone
            // numbers keep leading zeros and are not turned into numbers.
            m_Sheet.Columns[1, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[2, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[4, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[6, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[9, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[10, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[11, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[12, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[13, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[14, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[15, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[17, Type.Missing].NumberFormat = "@";
            // A red column marks a header whose column must be filled: A, B, P and Q. Each colour
            // change uses i before the increment that follows it, so the colour and the header
            // land in the same column.
            m_Sheet.Columns[i, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, i++] = "MÃ ĐỐI TƯỢNG"; // A           
            m_Sheet.Columns[i, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, i++] = "TÊN ĐỐI TƯỢNG"; // B
            m_Sheet.Cells[1, i++] = "TÊN TIẾNG ANH"; // C
            m_Sheet.Cells[1, i++] = "ĐỊA CHỈ"; // D
            m_Sheet.Cells[1, i++] = "ĐỊA CHỈ TIẾNG ANH"; // E
            m_Sheet.Cells[1, i++] = "MÃ SỐ THUẾ"; // F
            m_Sheet.Cells[1, i++] = "ĐỐI TÁC"; // G
            m_Sheet.Cells[1, i++] = "TÊN ĐỐI TÁC TIẾNG ANH"; // H
            m_Sheet.Cells[1, i++] = "WEBSITE"; // I
            m_Sheet.Cells[1, i++] = "EMAIL"; // J
            m_Sheet.Cells[1, i++] = "ĐIỆN THOẠI"; // K
            m_Sheet.Cells[1, i++] = "FAX"; // L
            m_Sheet.Cells[1, i++] = "TÀI KHOẢN NGÂN HÀNG"; // M
            m_Sheet.Cells[1, i++] = "CHỦ TÀI KHOẢN"; // N
            m_Sheet.Cells[1, i++] = "TÊN NGÂN HÀNG"; // O
            m_Sheet.Columns[i, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, i++] = "NHÓM ĐỐI TƯỢNG"; // P
            m_Sheet.Columns[i, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, i++] = "LOẠI KHÁCH HÀNG"; // Q
            // After the last increment i points one past Q, so i - 1 bounds the header range at
            // column 17.
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[1, i - 1]].VerticalAlignment = XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[1, i - 1]].HorizontalAlignment = XlHAlign.xlHAlignCenter;

            // Data rows start below the header, and the code list is reset for this sheet.
            m_LastRow = 2;
            CodeItems = new List<string>();
        }

        private void S3TSOFT_DMDT_Running(string datainvoice)
        {
            // Picks the buyer node for outgoing invoices and the seller node otherwise, so every
            // lookup below reads the counterparty.
            var partner = Excel_OutInvoice ? "NMua" : "NBan";
            try
            {
                XmlDocument xmldocument = new XmlDocument();
                xmldocument.LoadXml(datainvoice);
                // Duplicates are detected by name (Ten) and tax code. Two parties with the same
                // name but different codes get a row each; a party without Ten is known by its
                // tax code alone.
                var key = xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten")?.InnerText + "|" + (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST").InnerText : "");
                if (CodeItems.Contains(key))
                {
                    return;
                }
                // The key is recorded before any cell is written. If a later write throws, the
                // error is passed on to the caller and ends the export.
                CodeItems.Add(key);
                // Column 1 prefers MKHang in upper case, falls back to MST, and is left empty when
                // neither node exists.
                m_Sheet.Cells[m_LastRow, 1] = xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MKHang") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MKHang").InnerText.ToUpper() : (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST").InnerText : "");
                m_Sheet.Cells[m_LastRow, 2] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten").InnerText : "");
                m_Sheet.Cells[m_LastRow, 4] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DChi") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DChi").InnerText : "");
                m_Sheet.Cells[m_LastRow, 6] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//MST").InnerText : "");
                m_Sheet.Cells[m_LastRow, 9] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Website") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Website").InnerText : "");
                m_Sheet.Cells[m_LastRow, 10] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DCTDTu") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//DCTDTu").InnerText : "");
                m_Sheet.Cells[m_LastRow, 11] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//SDThoai") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//SDThoai").InnerText : "");
                m_Sheet.Cells[m_LastRow, 12] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Fax") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Fax").InnerText : "");
                m_Sheet.Cells[m_LastRow, 13] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//STKNHang") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//STKNHang").InnerText : "");
                // Column 14 repeats the party name that column 2 already holds.
                m_Sheet.Cells[m_LastRow, 14] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//Ten").InnerText : "");
                m_Sheet.Cells[m_LastRow, 15] = (xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//TNHang") != null ? xmldocument.SelectSingleNode(".//DLHDon//NDHDon//" + partner + "//TNHang").InnerText : "");
                // Writes "1" for outgoing invoices and "2" for incoming ones.
                m_Sheet.Cells[m_LastRow, 17] = (Excel_OutInvoice ? "1" : "2");
                // Advances only after every cell has been written.
                m_LastRow++;
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }
}
