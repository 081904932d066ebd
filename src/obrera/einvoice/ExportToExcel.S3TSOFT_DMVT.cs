/*
 * Builds an Excel sheet of goods and services from e-invoice XML, one row per distinct item line.
 * S3TSOFT_DMVT_Start formats the columns, writes a 36-column header row, sets the next row to 2
 * and resets the list of seen item keys. S3TSOFT_DMVT_Running must be called after it, once per
 * invoice XML string, and appends rows. m_Sheet, m_LastRow and CodeItems carry over between
 * Running calls, so an item seen in an earlier invoice is not written again.
 */
using Microsoft.Office.Interop.Excel;
using Serilog;
using Serilog.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace obrera.einvoice
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Must run before any Running call. It creates CodeItems, which Running reads, and sets
        /// m_LastRow to 2 so data starts directly under the header row.
        /// </summary>
        private void S3TSOFT_DMVT_Start()
        {
            int column = 1;
            // Columns formatted as "@" store their values as text, so codes, units and the fixed
            // account values keep leading zeros and are not turned into numbers. Columns 6, 7, 35
            // and 36 get a two-decimal format with thousands separators.
            m_Sheet.Columns[1, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[2, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[4, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[6, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[7, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[24, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[28, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[29, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[30, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[31, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[32, Type.Missing].NumberFormat = "@";
            m_Sheet.Columns[35, Type.Missing].NumberFormat = "#,##0.00";
            m_Sheet.Columns[36, Type.Missing].NumberFormat = "#,##0.00";
            // The colour is set on column before column++ moves past the header, so each colour
            // call tints the column that the next header goes into. The colour applies to the
            // whole column, so data rows written later are tinted as well. Red marks columns 1, 2,
            // 4, 24, 25 and 28 to 32, and blue marks column 33.
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "MÃ VẬT TƯ";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÊN VẬT TƯ";
            m_Sheet.Cells[1, column++] = "TÊN TIẾNG ANH";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ TÍNH";
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ TIẾNG ANH";
            m_Sheet.Cells[1, column++] = "GIÁ MUA";
            m_Sheet.Cells[1, column++] = "GIÁ BÁN";
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ QUY ĐỔI 1";
            m_Sheet.Cells[1, column++] = "HỆ SỐ 1";
            m_Sheet.Cells[1, column++] = "GIÁ MUA 1";
            m_Sheet.Cells[1, column++] = "GIÁ BÁN 1";
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ QUY ĐỔI 2";
            m_Sheet.Cells[1, column++] = "HỆ SỐ 2";
            m_Sheet.Cells[1, column++] = "GIÁ MUA 2";
            m_Sheet.Cells[1, column++] = "GIÁ BÁN 2";
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ QUY ĐỔI 3";
            m_Sheet.Cells[1, column++] = "HỆ SỐ 3";
            m_Sheet.Cells[1, column++] = "GIÁ MUA 3";
            m_Sheet.Cells[1, column++] = "GIÁ BÁN 3";
            m_Sheet.Cells[1, column++] = "ĐƠN VỊ QUY ĐỔI 4";
            m_Sheet.Cells[1, column++] = "HỆ SỐ 4";
            m_Sheet.Cells[1, column++] = "GIÁ MUA 4";
            m_Sheet.Cells[1, column++] = "GIÁ BÁN 4";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "LOẠI VẬT TƯ";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "MÃ NHÓM VẬT TƯ";
            m_Sheet.Cells[1, column++] = "SỐ LƯỢNG TỒN TỐI THIỂU";
            m_Sheet.Cells[1, column++] = "SỐ LƯỢNG TỒN TỐI ĐA";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÀI KHOẢN VẬT TƯ";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÀI KHOẢN GIÁ VỐN";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÀI KHOẢN DOANH THU";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÀI KHOẢN CHIẾT KHẤU";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbRed;
            m_Sheet.Cells[1, column++] = "TÀI KHOẢN HÀNG BÁN BỊ TRẢ LẠI";
            m_Sheet.Columns[column, Type.Missing].Font.Color = XlRgbColor.rgbBlue;
            m_Sheet.Cells[1, column++] = "MÃ SẢN PHẨM";
            m_Sheet.Cells[1, column++] = "NHÓM ĐỊNH MỨC SẢN PHẨM";
            m_Sheet.Cells[1, column++] = "THUẾ SUẤT";
            m_Sheet.Cells[1, column++] = "CHIẾT KHẤU";
            // After the last header, column is 37, so column - 1 is 36 and the range covers the
            // full header row.
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[1, column - 1]].VerticalAlignment = XlVAlign.xlVAlignCenter;
            m_Sheet.Range[m_Sheet.Cells[1, 1], m_Sheet.Cells[1, column - 1]].HorizontalAlignment = XlHAlign.xlHAlignCenter;
            m_LastRow = 2;
            // Replacing the list forgets the keys from any earlier export, so deduplication starts
            // over.
            CodeItems = new List<string>();
        }

        /// <summary>
        /// Takes one invoice XML string and appends a row for each qualifying line not seen before.
        /// A malformed string makes LoadXml throw.
        /// </summary>
        private void S3TSOFT_DMVT_Running(string datainvoice)
        {
            try
            {
                XmlDocument invoiceXml = new XmlDocument();
                invoiceXml.LoadXml(datainvoice);
                foreach (XmlNode item in invoiceXml.SelectNodes(".//DLHDon//NDHDon//DSHHDVu//HHDVu"))
                {
                    // Only TChat "1" or "2" passes. A missing TChat node throws to the caller.
                    if (item.SelectSingleNode("TChat").InnerText is not ("1" or "2"))
                    {
                        continue;
                    }

                    // The key joins the code and the name with no separator. For example, MHHDVu
                    // "A1" and THHDVu "Pen" give "A1Pen", and a line with only a name still gets a
                    // key.
                    var code = (item.SelectSingleNode("MHHDVu") != null ? item.SelectSingleNode("MHHDVu").InnerText : "")
                        + (item.SelectSingleNode("THHDVu") != null ? item.SelectSingleNode("THHDVu").InnerText : "");
                    // A line with neither a code nor a name is skipped. Duplicates are matched
                    // case-sensitively against the keys from this call and from earlier calls
                    // since Start.
                    if (string.IsNullOrEmpty(code) || CodeItems.Contains(code))
                    {
                        continue;
                    }
                    // The key is recorded before the cells are written; a line that fails
                    // mid-write throws to the caller and ends the export.
                    CodeItems.Add(code);

                    // Only the code is uppercased. Columns 3, 5 and 8 to 23 are left empty.
                    m_Sheet.Cells[m_LastRow, 1] = (item.SelectSingleNode("MHHDVu") != null ? item.SelectSingleNode("MHHDVu").InnerText.ToUpper() : "");
                    m_Sheet.Cells[m_LastRow, 2] = (item.SelectSingleNode("THHDVu") != null ? item.SelectSingleNode("THHDVu").InnerText : "");
                    m_Sheet.Cells[m_LastRow, 4] = (item.SelectSingleNode("DVTinh") != null ? item.SelectSingleNode("DVTinh").InnerText : "");
                    // DGia goes into exactly one of the two price columns: column 7 when
                    // Excel_OutInvoice is true, column 6 otherwise. The other column gets an empty
                    // string.
                    m_Sheet.Cells[m_LastRow, 6] = (!Excel_OutInvoice && item.SelectSingleNode("DGia") != null ? item.SelectSingleNode("DGia").InnerText : "");
                    m_Sheet.Cells[m_LastRow, 7] = (Excel_OutInvoice && item.SelectSingleNode("DGia") != null ? item.SelectSingleNode("DGia").InnerText : "");

                    // These fixed values are written for every row, into columns that Start
                    // formatted as text.
                    m_Sheet.Cells[m_LastRow, 24] = "2";

                    m_Sheet.Cells[m_LastRow, 28] = "156";
                    m_Sheet.Cells[m_LastRow, 29] = "6321";
                    m_Sheet.Cells[m_LastRow, 30] = "5111";
                    m_Sheet.Cells[m_LastRow, 31] = "5211";
                    m_Sheet.Cells[m_LastRow, 32] = "5311";

                    // The TSuat text is passed through TSuat before it is written. A missing node
                    // leaves the cell empty.
                    m_Sheet.Cells[m_LastRow, 35] = (item.SelectSingleNode("TSuat") != null ? TSuat(item.SelectSingleNode("TSuat").InnerText) : "");
                    m_Sheet.Cells[m_LastRow, 36] = item.SelectSingleNode("TLCKhau") != null ? item.SelectSingleNode("TLCKhau").InnerText : "";

                    // The row advances only after a row is written, so skipped lines leave no
                    // gaps.
                    m_LastRow++;
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace. Rows and keys already added stay in
                // place.
                throw;
            }
        }
    }
}
